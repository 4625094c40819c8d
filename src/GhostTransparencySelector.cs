using UnityEngine;

/// <summary>
/// Options slider for the opacity of the challenge ghosts: left and right step GameOptions.GhostAlpha
/// between 0 and 1, and the slider shows it as a fill and a percentage.
/// </summary>
public class GhostTransparencySelector : HorizontalSelector
{
    [SerializeField]
    private UISprite _SliderFill;

    [SerializeField]
    private UILabel _ValueLabel;

    [SerializeField]
    private float _Step = 0.1f;

    /// <summary>
    /// Shows the current GameOptions.GhostAlpha.
    /// </summary>
    public void SetSliderValue()
    {
        float ghostAlpha = GameOptions.GhostAlpha;

        if (_SliderFill != null)
        {
            _SliderFill.fillAmount = ghostAlpha;
        }

        if (_ValueLabel != null)
        {
            _ValueLabel.text = Mathf.RoundToInt(ghostAlpha * 100f) + "%";
        }
    }

    /// <summary>
    /// The new value is rounded to whole steps, so repeated steps do not drift.
    /// </summary>
    protected override void ChangeValue(PlayerSettingsItemDirection direction)
    {
        float ghostAlpha = GameOptions.GhostAlpha + (int)direction * _Step;
        ghostAlpha = Mathf.Round(ghostAlpha / _Step) * _Step;

        GameOptions.GhostAlpha = Mathf.Clamp01(ghostAlpha);

        SetSliderValue();
    }
}
