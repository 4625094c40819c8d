using UnityEngine;

/// <summary>
/// Options item that steps through the languages of the text table with left and right. The
/// choice is kept in PlayerPrefs and applied again by Initialize at the next start.
/// </summary>
public class LanguageSelector : HorizontalSelector
{
    private const string LanguagePrefsKey = "Language";

    [SerializeField]
    private UILabel _LanguageLabel;

    /// <summary>
    /// Runs after Localization has loaded its table; an unknown stored name keeps the current
    /// language.
    /// </summary>
    public void Initialize()
    {
        if (PlayerPrefs.HasKey(LanguagePrefsKey))
        {
            Localization.language = PlayerPrefs.GetString(LanguagePrefsKey);
        }

        SetLabel();
    }

    /// <summary>
    /// Wraps around at either end of the language list.
    /// </summary>
    protected override void ChangeValue(PlayerSettingsItemDirection direction)
    {
        string[] languages = Localization.knownLanguages;
        if (languages.Length == 0)
        {
            return;
        }

        int index = System.Array.IndexOf(languages, Localization.language);
        index = (index + (int)direction + languages.Length) % languages.Length;

        Localization.language = languages[index];
        PlayerPrefs.SetString(LanguagePrefsKey, Localization.language);

        SetLabel();
    }

    private void SetLabel()
    {
        if (_LanguageLabel != null)
        {
            _LanguageLabel.text = Localization.language;
        }
    }
}
