using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One entry of a menu. The screen or overlay that owns it highlights it, sends it the arrow keys
/// as "OnSelect" messages and calls UpdateItem every frame while it is the selected item.
/// An arrow moves the selection to the item linked in that direction (set in the scene or by a
/// MenuItemLinker); the continue button triggers the item.
/// </summary>
public class MenuItemBase : MonoBehaviour
{
    [SerializeField]
    private MenuItemBase _Up;

    [SerializeField]
    private MenuItemBase _Down;

    [SerializeField]
    private MenuItemBase _Left;

    [SerializeField]
    private MenuItemBase _Right;

    /// <summary>
    /// Optional object shown only while the item is highlighted.
    /// </summary>
    [SerializeField]
    private GameObject _HighlightObject;

    public event MenuItemEvent ItemTriggeredEvent;

    private BaseScreen _Screen;
    private BaseStateManager _StateManager;

    /// <summary>
    /// Set by a "DisableMenuItem" message (a locked demo item); a disabled item is not triggered.
    /// </summary>
    private bool _IsDisabled;

    public bool IsHighlighted { get; private set; }

    public MenuItemBase UpItem { get { return _Up; } set { _Up = value; } }
    public MenuItemBase DownItem { get { return _Down; } set { _Down = value; } }
    public MenuItemBase LeftItem { get { return _Left; } set { _Left = value; } }
    public MenuItemBase RightItem { get { return _Right; } set { _Right = value; } }

    /// <summary>
    /// The screen given through SetScreen, otherwise the nearest screen above the item.
    /// </summary>
    protected BaseScreen OwnerScreen
    {
        get
        {
            return _Screen ?? (_Screen = NGUITools.FindInParents<BaseScreen>(gameObject));
        }
    }

    protected virtual void Awake()
    {
        // Items announce themselves to the menu screen above them, which resets them with the menu
        // and hands them its state manager. Items made at runtime are parented only after they
        // wake, so they find no screen here and are given theirs through SetScreen.
        BaseMenuScreen menuScreen = NGUITools.FindInParents<BaseMenuScreen>(gameObject);
        if (menuScreen != null)
        {
            menuScreen.RegisterMenuItem(this);
        }
    }

    public void SetScreen(BaseScreen screen)
    {
        _Screen = screen;
    }

    public void SetStateManager(BaseStateManager stateManager)
    {
        _StateManager = stateManager;
    }

    public void Highlight()
    {
        IsHighlighted = true;
        SetHighlightObjectState(true);
        // Reaches every script on the item, e.g. a MenuItemHighlight tinting the label.
        SendMessage("OnHighlight", SendMessageOptions.DontRequireReceiver);
    }

    public void Unhighlight()
    {
        IsHighlighted = false;
        SetHighlightObjectState(false);
        SendMessage("OnUnhighlight", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Makes this the current item of its menu.
    /// </summary>
    public void Select()
    {
        Highlight();
    }

    public void UnSelect()
    {
        Unhighlight();
    }

    /// <summary>
    /// Back to the look the item has when the menu opens: not highlighted.
    /// </summary>
    public virtual void Reset()
    {
        Unhighlight();
    }

    /// <summary>
    /// Called every frame while this is the selected item. The continue button of any of the
    /// controls triggers it, unless input is not allowed this frame.
    /// </summary>
    public virtual void UpdateItem(IEnumerable<IPlayerControl> menuControls, bool isInputAllowed)
    {
        if (!isInputAllowed || menuControls == null)
        {
            return;
        }

        foreach (IPlayerControl menuControl in menuControls)
        {
            if (menuControl.CheckContinueButton())
            {
                TriggerItem();
                break;
            }
        }
    }

    /// <summary>
    /// Raises ItemTriggeredEvent and sends "OnItemTriggered" to the item's scripts, so a
    /// ScreenStateChanger on the item changes the screen, and "OnClick", as NGUI's widgets (a
    /// UIToggle on the item) take a click.
    /// </summary>
    protected void TriggerItem()
    {
        if (OwnerScreen != null)
        {
            OwnerScreen.CurrentItemTriggered(!_IsDisabled);
        }

        if (_IsDisabled)
        {
            return;
        }

        if (ItemTriggeredEvent != null)
        {
            ItemTriggeredEvent(this);
        }

        SendMessage("OnItemTriggered", SendMessageOptions.DontRequireReceiver);
        SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// The arrow keys arrive here from the owning screen or overlay.
    /// </summary>
    private void OnSelect(KeyCode key)
    {
        ChangeSelection(key);
    }

    /// <summary>
    /// Moves the selection to the item linked in the arrow's direction, if there is one. The new
    /// item is reported to the action of a MenuItemChanger on this item when one is set (overlays),
    /// otherwise it becomes the SelectedMenuItem of the menu screen that owns this item.
    /// Public so that an owner handling the arrows itself can move the selection.
    /// </summary>
    public void ChangeSelection(KeyCode key)
    {
        MenuItemBase nextItem = GetLinkedItem(key);
        if (nextItem == null)
        {
            return;
        }

        UnSelect();

        // The owner highlights the new item as it takes it; with no owner the item is selected
        // here.
        MenuItemChanger itemChanger = GetComponent<MenuItemChanger>();
        if (itemChanger != null && itemChanger.ChangeItem(nextItem))
        {
            return;
        }

        BaseMenuScreen menuScreen = OwnerScreen as BaseMenuScreen;
        if (menuScreen != null)
        {
            menuScreen.SelectedMenuItem = nextItem;
            return;
        }

        nextItem.Select();
    }

    public MenuItemBase GetLinkedItem(KeyCode key)
    {
        switch (key)
        {
            case KeyCode.UpArrow:
                return _Up;
            case KeyCode.DownArrow:
                return _Down;
            case KeyCode.LeftArrow:
                return _Left;
            case KeyCode.RightArrow:
                return _Right;
        }

        return null;
    }

    private void DisableMenuItem()
    {
        _IsDisabled = true;
    }

    private void SetHighlightObjectState(bool isEnabled)
    {
        if (_HighlightObject != null)
        {
            _HighlightObject.SetActive(isEnabled);
        }
    }
}
