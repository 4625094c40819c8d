using UnityEngine;

/// <summary>
/// Tints a widget of a menu item while the item is highlighted. It follows the item's
/// "OnHighlight" and "OnUnhighlight" messages.
/// </summary>
public class MenuItemHighlight : MonoBehaviour
{
    /// <summary>
    /// The widget to tint; when left empty, the first widget on the item or below it.
    /// </summary>
    [SerializeField]
    private UIWidget _Widget;

    [SerializeField]
    private Color _HighlightedColor = Color.yellow;

    [SerializeField]
    private Color _UnhighlightedColor = Color.white;

    private bool _IsHighlighted;

    /// <summary>
    /// Setting it while the item is highlighted recolours the widget at once.
    /// </summary>
    public Color HightlightedColor
    {
        get
        {
            return _HighlightedColor;
        }
        set
        {
            _HighlightedColor = value;
            if (_IsHighlighted)
            {
                SetWidgetColor(_HighlightedColor);
            }
        }
    }

    public bool IsHighlighted
    {
        get
        {
            return _IsHighlighted;
        }
    }

    private UIWidget Widget
    {
        get
        {
            return _Widget ?? (_Widget = GetComponentInChildren<UIWidget>());
        }
    }

    private void OnHighlight()
    {
        _IsHighlighted = true;
        SetWidgetColor(_HighlightedColor);
    }

    private void OnUnhighlight()
    {
        SetToUnhighlight();
    }

    public void SetToUnhighlight()
    {
        _IsHighlighted = false;
        SetWidgetColor(_UnhighlightedColor);
    }

    private void SetWidgetColor(Color color)
    {
        if (Widget != null)
        {
            Widget.color = color;
        }
    }
}
