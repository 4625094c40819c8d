/*
 * State for a joined player. Show shows the base objects, relinks the menu items, unhighlights any
 * prior selection, selects the linker's first item and fills the control prompts. Resumed calls
 * only the base Show, skipping linking, reselection and control info.
 */
using UnityEngine;

public class PlayerJoinedState : BaseReadyUpState
{
    [SerializeField]
    private MenuItemLinker _Linker;

    [SerializeField]
    private PlayerSelectControls _ControlInfo;

    public override void Show ()
    {
        base.Show ();
        _Linker.LinkMenuItems();
        
        
        ResetParentSelectedItem();
        // Assigned after base.Show scheduled its delayed stroke reset, so that reset spares this
        // item's stroke.
        _ParentItem.CurrentSelectedItem = _Linker.GetFirstMenuItem ();
        
        SetControlInfo();
    }
    
    private void ResetParentSelectedItem()
    {
        if (_ParentItem.CurrentSelectedItem != null)
        {
            _ParentItem.CurrentSelectedItem.Unhighlight();
        }
    }

    public override void Resumed ()
    {
        base.Show ();
    }

    private void SetControlInfo()
    {
        AssignedControlType controllerType = _ParentItem.PlayerControl.ControllerType;
        _ControlInfo.SetSprites(controllerType);
    }
}
