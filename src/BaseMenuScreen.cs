/*
 * Menu screen that turns analog menu-axis input from the player controls into discrete arrow-key
 * selections. Enter stores the possible controls, also handing them to every ScreenStateChanger,
 * then shows the screen and resets the items. Each UpdateState polls the controls and converts the
 * first vertical and first horizontal axis reported into a KeyCode. It passes that key to the
 * overridable OnSelect, messages the selected item's GameObject and lets the selected item update
 * itself. The item chosen in the inspector is captured at initialization so ResetMenu can restore
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BaseMenuScreen : BaseScreen
{
    [SerializeField]
    protected List<MenuItemBase> listMenuItems;

    [SerializeField]
    protected MenuItemBase selectedMenuItem;

    [SerializeField]
    private bool forceOriginalSelectedItem = false;
    /// <summary>
    /// Captured in InitializeState; ResetMenu falls back to it when forceOriginalSelectedItem is
    /// set.
    /// </summary>
    private MenuItemBase _OriginalSelectedItem;

    protected int _CurrentListIndex;

    /// <summary>
    /// Per-update results of ClampAxis, each -1, 0 or 1, rebuilt from zero on every
    /// UpdateMenuItems.
    /// </summary>
    protected int _Horizontal;
    protected int _Vertical;

    protected IEnumerable<IPlayerControl> _MenuControls;

    public bool DisableNotify { get; set; }

    public MenuItemBase SelectedMenuItem
    {
        get { return selectedMenuItem; }
        set
        {
            selectedMenuItem = value;
            if (selectedMenuItem != null)
            {
                selectedMenuItem.Highlight();
            }
        }
    }

    public override void InitializeState()
    {
        _OriginalSelectedItem = selectedMenuItem;
        base.InitializeState();
    }

    /// <summary>
    /// Looks up the state manager in parent objects only the first time it is needed, then hands it
    /// to each registered item.
    /// </summary>
    public void RegisterMenuItem(MenuItemBase menuItem)
    {
        listMenuItems.Add(menuItem);
        if (stateManager == null)
        {
            stateManager = NGUITools.FindInParents<BaseStateManager>(gameObject);
        }

        menuItem.SetStateManager(stateManager);
    }

    /// <summary>
    /// Does not call base.Enter; Show is called directly. The controls must be set here before the
    /// first UpdateMenuItems, which iterates _MenuControls.
    /// </summary>
    public override void Enter()
    {
        SetMenuControls(PlayerControlManager.PossiblePlayerControls);
        Show();
        ResetMenu();
    }

    protected void SetMenuControls(IEnumerable<IPlayerControl> menuControls)
    {
        _MenuControls = menuControls;
        if(_ScreenStateChangers != null)
        {
            foreach(ScreenStateChanger changer in _ScreenStateChangers)
            {
                changer.SetMenuControls(menuControls);
            }
        }
    }

    public void ResetMenu()
    {
        ResetMenuItems();
        if (selectedMenuItem != null)
        {
            if (forceOriginalSelectedItem)
            {
                selectedMenuItem = _OriginalSelectedItem;
            }

            selectedMenuItem.Select();
        }
    }

    private void ResetMenuItems()
    {
        foreach (MenuItemBase menuItem in listMenuItems)
        {
            if (menuItem != null)
            {
                menuItem.Reset();
            }
        }
    }

    public override void UpdateState()
    {
        UpdateMenuItems();
        base.UpdateState();
    }

    protected void UpdateMenuItems()
    {
        if(PlatformOverlayController.IsOverlayOn)
        {
            return;
        }

        _Vertical = 0;
        _Horizontal = 0;
        // Only the first control that reports vertical input counts, because of the break, so
        // _Vertical stays within -1..1 even with several pads pushed.
        foreach (IPlayerControl menuControl in _MenuControls)
        {
            float vertical;
            if(menuControl.CheckMenuVerticalAxis(out vertical))
            {
                _Vertical += ClampAxis(vertical);
                break;
            }
        }

        foreach (IPlayerControl menuControl in _MenuControls)
        {
            float horizontal;
            if(menuControl.CheckMenuHorizontalAxis(out horizontal))
            {
                _Horizontal += ClampAxis(horizontal);
                break;
            }

        }

        if(_Vertical != 0)
        {
            // Example: an axis of 0.8 clamps to 1 and sends UpArrow; -0.8 sends DownArrow.
            KeyCode key = _Vertical > 0 ? KeyCode.UpArrow : KeyCode.DownArrow;
            OnSelect(key);
            if(selectedMenuItem != null)
                Notify(selectedMenuItem.gameObject, "OnSelect", key);
        }

        // Vertical and horizontal are handled independently, so a diagonal push calls OnSelect
        // twice in one update.
        if(_Horizontal != 0)
        {
            KeyCode key = _Horizontal > 0 ? KeyCode.RightArrow : KeyCode.LeftArrow;

            OnSelect(key);
            if (selectedMenuItem != null)
                Notify(selectedMenuItem.gameObject, "OnSelect", key);
        }

        if (selectedMenuItem != null)
        {
            selectedMenuItem.UpdateItem(_MenuControls, !PlatformOverlayController.IsOverlayOn);
        }
    }

    protected virtual void OnSelect(KeyCode key)
    {

    }

    /// <summary>
    /// The threshold is strict: exactly 0.75 gives 0, while 0.76 gives 1.
    /// </summary>
    int ClampAxis(float multiplier)
    {
        if (multiplier > 0.75f)
            return 1;
        else if (multiplier < -0.75f)
            return -1;
        else
            return 0;
    }

    /// <summary>
    /// Static, so the 0.25 second repeat window is shared by every menu screen. Example: a value of
    /// 0.9 at time 10 returns 1, and any further call returns 0 until the time passes 10.25.
    /// </summary>
    static float _NextEvent = 0f;
    int GetDirection(float val)
    {
        float time = Time.realtimeSinceStartup;

        if (_NextEvent < time)
        {
            if (val > 0.75f)
            {
                _NextEvent = time + 0.25f;
                return 1;
            }
            else if (val < -0.75f)
            {
                _NextEvent = time + 0.25f;
                return -1;
            }
        }
        return 0;
    }

    int GetDirection(string axis) { return GetDirection(Input.GetAxis(axis)); }  

    /// <summary>
    /// Uses SendMessage with DontRequireReceiver, so a target without the method is ignored;
    /// DisableNotify suppresses every message.
    /// </summary>
    public void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && !DisableNotify)
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }

    int GetDirection(KeyCode up0, KeyCode up1, KeyCode down0, KeyCode down1)
    {
        if (Input.GetKeyDown(up0) || Input.GetKeyDown(up1)) return 1;
        if (Input.GetKeyDown(down0) || Input.GetKeyDown(down1)) return -1;
        return 0;
    }

    void Notifiy(string methodName, SelectType selectType)
    {
        BroadcastMessage(methodName, selectType, SendMessageOptions.DontRequireReceiver);
    }
}
