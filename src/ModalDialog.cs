/*
 * Overlay dialog that stores the caller's DialogEventArgs, shows itself, fills the title and body
 * from localization keys and selects the default item; subclasses set the event type on those args
 * before hiding. On PS3 and PS4, every "PSN" in the body is rewritten for that platform.
 * ModalDialogInfo bundles the dialog type, context and text keys.
 */
using System;
using UnityEngine;

public class ModalDialog : BaseOverlayScreen
{
    [SerializeField]
    private UILabel _Title;

    [SerializeField]
    private UILabel _ConfirmationText;

    protected DialogEventArgs _ContextArgs;

    public virtual void Show(DialogEventArgs contextArgs, string titleKey, string descriptionKey)
    {
        _ContextArgs = contextArgs;
        Show();

        SetText(titleKey, descriptionKey);
        // _DefaultItem must be assigned in the inspector, since SetSelectedMenuItem highlights it
        // without a null check.
        SetSelectedMenuItem(_DefaultItem);
    }

    private void SetText(string titleKey, string descriptionKey)
    {
        // A null key leaves that label's current text unchanged.
        if (_Title != null && titleKey != null)
        {
            _Title.text = Localization.Get(titleKey);
        }

        if (_ConfirmationText != null && descriptionKey != null)
        {
            var description = Localization.Get(descriptionKey);
            var psnText = GetPSNReplaceString(description);
            _ConfirmationText.text = psnText;
        }
    }

    private string GetPSNReplaceString(string text)
    {
        if (PlatformController.GetCurrentPlatform() == CustomRuntimePlatforms.PS4)
        {
            // Replace affects every occurrence of the three letters, including ones inside longer
            // words.
            return text.Replace("PSN", "\"PSN\"");
        }
        else if (PlatformController.GetCurrentPlatform() == CustomRuntimePlatforms.PS3)
        {
            return text.Replace("PSN", "PlayStation[sup]TM[/sup]Network");
        }

        // Steam or other platforms
        return text;
    }
}

public enum ModalDialogType
{
    Ok,
    YesNo
}

public class ModalDialogInfo
{
    public ModalDialogInfo(ModalDialogType dialogType, Enum context, string title = "Title", string description = "Description")
    {
        DialogType = dialogType;
        Context = context;
        Title = title;
        Description = description;
    }

    public ModalDialogType DialogType { get; private set; }
    public Enum Context { get; private set; }
    public string Title { get; private set; }
    public string Description { get; private set; }
}
