/*
 * Ready state that tints the ready label with the highlighted font colour of the player's chosen
 * colour, then shows the base objects.
 */
using UnityEngine;

public class PlayerReadyState : BaseReadyUpState
{
    [SerializeField]
    private UILabel _ReadyLabel;

    public override void Show()
    {
        SetReadyLabelColor();
        base.Show();
    }
    
    private void SetReadyLabelColor ()
    {
        _ReadyLabel.color = _ParentItem.Settings._Color.highlightedFontColor;
    }
}
