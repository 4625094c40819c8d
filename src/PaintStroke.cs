using UnityEngine;

/// <summary>
/// The brush stroke behind a menu item, on the item's own object. When the item is highlighted the
/// stroke paints in (its fill grows) in the highlight colour; when the item is left the paint stays,
/// in the tint colour, until Hide wipes it.
/// </summary>
public class PaintStroke : MonoBehaviour
{
    [SerializeField]
    private UISprite _StrokeSprite;

    [SerializeField]
    private Color _TintColor = Color.white;

    [SerializeField]
    private Color _HighlightColor = Color.white;

    [SerializeField]
    private float _PaintTime = 0.15f;

    private bool _IsHighlighted;

    /// <summary>
    /// Nothing is painted until the item is first highlighted.
    /// </summary>
    private void Awake()
    {
        _StrokeSprite.fillAmount = 0f;
    }

    /// <summary>
    /// The colours of the stroke: tintColor once the item is left, highlightColor while it is
    /// highlighted.
    /// </summary>
    public void SetTintColor(Color tintColor, Color highlightColor)
    {
        _TintColor = tintColor;
        _HighlightColor = highlightColor;
        _StrokeSprite.color = _IsHighlighted ? _HighlightColor : _TintColor;
    }

    /// <summary>
    /// Wipes the stroke at once (an empty fill draws nothing); the next highlight paints it again.
    /// </summary>
    public void Hide()
    {
        iTween.StopByName(gameObject, "PaintStroke");
        _StrokeSprite.fillAmount = 0f;
    }

    private void OnHighlight()
    {
        _IsHighlighted = true;
        _StrokeSprite.color = _HighlightColor;
        Paint();
    }

    private void OnUnhighlight()
    {
        _IsHighlighted = false;
        _StrokeSprite.color = _TintColor;
    }

    /// <summary>
    /// The stroke is painted from where its fill is now, so a stroke already painted does not
    /// start over.
    /// </summary>
    private void Paint()
    {
        iTween.StopByName(gameObject, "PaintStroke");
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", _StrokeSprite.fillAmount,
            "to", 1f,
            "time", _PaintTime,
            "name", "PaintStroke",
            "easetype", iTween.EaseType.easeOutQuad,
            "ignoretimescale", true,
            "onupdate", "StrokeFillUpdated"));
    }

    private void StrokeFillUpdated(float fillAmount)
    {
        _StrokeSprite.fillAmount = fillAmount;
    }
}
