/*
 * Base for overlay dialogs, using the UIPanel's alpha as the visibility switch: 0 after Awake, 1
 * on Show, and 0 again on Hide, which hands the stored DialogEventArgs to OnClosedEvent
 * subscribers. While the dialog is open, Update polls the player controls each frame and turns the
 * first vertical and first horizontal reading past ±0.75 into arrow KeyCodes. These are sent as
 * "OnSelect" messages to the selected menu item, which then updates itself. DialogContextMapping
 * pairs a context enum and event type with an optional callback. DialogEventArgs carries the
 * context and the chosen event type back to listeners.
 */
using InControl;
using System;
using UnityEngine;

public class BaseOverlayScreen : MonoBehaviour
{
    [SerializeField]
    protected MenuItemBase _DefaultItem;

    public event Action<DialogEventArgs> OnClosedEvent;

    protected MenuItemBase _SelectedMenuItem;

    private bool _IsOpen;

    private DialogEventArgs _CurrentEventArgs;

    private UIPanel _WindowPanel;
    /// <summary>
    /// Fetches the panel if the field is still null, e.g. when a subclass's Awake or another script
    /// calls Show before this Awake has run.
    /// </summary>
    private UIPanel WindowPanel { get { return _WindowPanel ?? (_WindowPanel = GetComponent<UIPanel>()); } }

    protected virtual void Awake()
    {
        _WindowPanel = GetComponent<UIPanel>();
        SetPanelAlphaValue(0f);
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
        SetPanelAlphaValue(1f);
        OnPanelShowComplete();
    }

    public virtual void Hide(DialogEventArgs eventArgs)
    {
        SetPanelAlphaValue(0f);
        // The args are stored before the hide completes so OnPanelHideComplete can pass them to
        // subscribers.
        _CurrentEventArgs = eventArgs;

        OnPanelHideComplete();
    }

    private void PanelAlphaUpdate(float value)
    {
        SetPanelAlphaValue(value);
    }

    private void SetPanelAlphaValue(float value)
    {
        WindowPanel.alpha = value;
    }

    private void OnPanelShowComplete()
    {
        _IsOpen = true;
    }

    private void OnPanelHideComplete()
    {
        _IsOpen = false;

        if (OnClosedEvent != null)
        {
            OnClosedEvent(_CurrentEventArgs);
        }
    }

    protected void SetSelectedMenuItem(MenuItemBase menuItem)
    {
        if (_SelectedMenuItem != null)
        {
            _SelectedMenuItem.Unhighlight();
        }

        _SelectedMenuItem = menuItem;
        // menuItem must not be null; only the previously selected item is null-checked.
        _SelectedMenuItem.Highlight();

        var menuItemChanger = _SelectedMenuItem.GetComponent<MenuItemChanger>();

        if (menuItemChanger != null)
        {
            // The changer's callback leads back into this method, so a changer can move the
            // selection to another item, which then receives the same callback.
            menuItemChanger.SetOnItemChangedAction(ItemChanged);
        }
    }

    private void ItemChanged(MenuItemBase menuItem)
    {
        SetSelectedMenuItem(menuItem);
    }

    protected void Update()
    {
        // We don't update unless the menu is open
        if (!_IsOpen)
        {
            return;
        }

        UpdateMenuItems();
    }

    protected void UpdateMenuItems()
    {
        int verticalDirection = 0;
        int horizontalDirection = 0;

        foreach(var playerControl in PlayerControlManager.PossiblePlayerControls)
        {
            float axisMultiplier;

            if (playerControl.CheckMenuVerticalAxis(out axisMultiplier))
            {
                verticalDirection += ClampAxis(axisMultiplier);
                // Only the first control whose check returns true counts. If its reading lies
                // within ±0.75, the direction stays 0 even when a later control pushes harder, so
                // the sum is always -1, 0 or 1.
                break;
            }
        }

        foreach (var playerControl in PlayerControlManager.PossiblePlayerControls)
        {
            float axisMultiplier;

            if (playerControl.CheckMenuHorizontalAxis(out axisMultiplier))
            {
                horizontalDirection += ClampAxis(axisMultiplier);
                break;
            }
        }

        if (verticalDirection != 0)
        {
            // A positive vertical reading maps to UpArrow and a negative one to DownArrow.
            KeyCode direction = verticalDirection > 0 ? KeyCode.UpArrow : KeyCode.DownArrow;

            if (_SelectedMenuItem != null)
            {
                Notify(_SelectedMenuItem.gameObject, "OnSelect", direction);
            }
        }

        if (horizontalDirection != 0)
        {
            KeyCode direction = horizontalDirection > 0 ? KeyCode.RightArrow : KeyCode.LeftArrow;

            if (_SelectedMenuItem != null)
            {
                Notify(_SelectedMenuItem.gameObject, "OnSelect", direction);
            }
        }

        if (_SelectedMenuItem != null)
        {
            _SelectedMenuItem.UpdateItem(PlayerControlManager.PossiblePlayerControls, true);
        }
    }

    public void Notify(GameObject go, string funcName, object obj)
    {
        // Did we find a valid marked object?
        if (go != null)
        {
            // Yes; notify it but don't produce an error if that object doesn't have the message
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Thresholds are exclusive: 0.8 gives 1, -0.9 gives -1, and 0.5 or exactly 0.75 gives 0.
    /// </summary>
    private int ClampAxis(float multiplier)
    {
        if (multiplier > 0.75f)
        {
            return 1;
        }
        else if (multiplier < -0.75f)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
}

public enum DialogEventType
{
    Ok,
    Yes,
    No
}

public class DialogContextMapping
{
    private System.Action _Callback;

    public DialogContextMapping(Enum context, DialogEventType eventType) : this(context, eventType, null) { }

    public DialogContextMapping(Enum context, DialogEventType eventType, System.Action callback)
    {
        Context = context;
        EventType = eventType;
        _Callback = callback;
    }

    public Enum Context { get; private set; }
    public DialogEventType EventType { get; private set; }

    public bool IsProperMapping(Enum context, DialogEventType eventType)
    {
        // object.Equals tolerates a null Context and compares boxed enums by type as well as
        // value, so equal numbers from two different enum types do not match.
        return object.Equals(Context, context) && EventType.Equals(eventType);
    }

    public void TriggerEvent()
    {
        if (_Callback != null)
        {
            _Callback();
        }
    }
}

public class DialogEventArgs : EventArgs
{
    public DialogEventArgs(Enum context)
    {
        DialogContext = context;
    }

    public Enum DialogContext { get; private set; }
    /// <summary>
    /// Set by a dialog's button handler before Hide, so listeners know which button closed the
    /// dialog.
    /// </summary>
    public DialogEventType EventType { get; set; }
}
