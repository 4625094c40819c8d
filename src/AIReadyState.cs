/*
 * Ready-up state for an AI slot. On Show it sets the leave-prompt sprite from the controller type,
 * then runs Setup on the team selector in team mode or on the colour selector otherwise. It then
 * tells the parent that the controller changed and shows the base state objects.
 */
using UnityEngine;

public class AIReadyState : BaseReadyUpState
{
    [SerializeField]
    private PlayerSelectControls _ControlInfo;

    [SerializeField]
    private AISelectColor _AIColor;
    [SerializeField]
    private AISelectTeam _AITeam;

    public override void Show()
    {
        SetControlInfo();

        if (PlayerSettingsContainer.IsInTeamMode)
        {
            _AITeam.Setup();
        }
        else
        {
            _AIColor.Setup ();
        }
        _ParentItem.ControllerChanged();

        base.Show();
    }

    private void SetControlInfo()
    {
        AssignedControlType controllerType = _ParentItem.PlayerControl.ControllerType;
        _ControlInfo.SetSprites(controllerType);
    }
}
