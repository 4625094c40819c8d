/*
 * Single-button dialog whose OK item marks the context args as Ok and hides, which raises
 * OnClosedEvent.
 */
using UnityEngine;

public class OkDialog : ModalDialog
{
    [SerializeField]
    private MenuItemBase _OkButton;

    protected override void Awake()
    {
        _OkButton.ItemTriggeredEvent += OkButtonTriggered;

        base.Awake();
    }

    private void OkButtonTriggered(MenuItemBase item)
    {
        _ContextArgs.EventType = DialogEventType.Ok;
        Hide(_ContextArgs);
    }
}
