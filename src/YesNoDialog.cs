/*
 * Two-button dialog: Yes and No each record their DialogEventType on the stored context args and
 * hide, so OnClosedEvent listeners read the choice from those args.
 */
using UnityEngine;

public class YesNoDialog : ModalDialog
{
    [SerializeField]
    private MenuItemBase _YesButton;

    [SerializeField]
    private MenuItemBase _NoButton;

    protected override void Awake()
    {
        _YesButton.ItemTriggeredEvent += YesButtonTriggered;
        _NoButton.ItemTriggeredEvent += NoButtonTriggered;

        base.Awake();
    }

    private void YesButtonTriggered(MenuItemBase item)
    {
        _ContextArgs.EventType = DialogEventType.Yes;
        Hide(_ContextArgs);
    }

    private void NoButtonTriggered(MenuItemBase item)
    {
        _ContextArgs.EventType = DialogEventType.No;
        Hide(_ContextArgs);
    }
}
