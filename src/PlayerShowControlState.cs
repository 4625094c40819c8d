/*
 * State that shows the control widget for the player's controller type, then the base objects;
 * ShowControls throws if that type has no widget.
 */
using UnityEngine;

public class PlayerShowControlState : BaseReadyUpState
{
    [SerializeField]
    private PlayerSelectControls _ControlInfo;

    public override void Show()
    {
        SetControlInfo();
        base.Show();
    }

    private void SetControlInfo()
    {
        AssignedControlType controllerType = _ParentItem.PlayerControl.ControllerType;
        _ControlInfo.ShowControls(controllerType);
    }
}
