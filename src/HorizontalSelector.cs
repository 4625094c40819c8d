using UnityEngine;

/// <summary>
/// A menu item whose value is stepped with left and right, showing an arrow on each side while it
/// is highlighted. Up and down still move to the linked items.
/// </summary>
public class HorizontalSelector : MenuItemBase
{
    [SerializeField]
    private UIWidget _LeftArrow;

    [SerializeField]
    private UIWidget _RightArrow;

    [SerializeField]
    private Color _ArrowColor = Color.white;

    /// <summary>
    /// Items that handle "OnSelect" themselves hide this one, as Unity calls only the most derived
    /// method of a name.
    /// </summary>
    private void OnSelect(KeyCode key)
    {
        switch (key)
        {
            case KeyCode.LeftArrow:
                ChangeValue(PlayerSettingsItemDirection.Left);
                break;
            case KeyCode.RightArrow:
                ChangeValue(PlayerSettingsItemDirection.Right);
                break;
            default:
                ChangeSelection(key);
                break;
        }
    }

    /// <summary>
    /// Steps the selector's value one way.
    /// </summary>
    protected virtual void ChangeValue(PlayerSettingsItemDirection direction)
    {
    }

    protected virtual void OnHighlight()
    {
        SetArrowStates(true);
    }

    protected virtual void OnUnhighlight()
    {
        SetArrowStates(false);
    }

    protected void SetArrowStates(bool isEnabled)
    {
        if (_LeftArrow != null)
        {
            _LeftArrow.gameObject.SetActive(isEnabled);
        }

        if (_RightArrow != null)
        {
            _RightArrow.gameObject.SetActive(isEnabled);
        }
    }

    /// <summary>
    /// Tints the arrow of the given side and puts the other back to its own colour; None puts both
    /// back.
    /// </summary>
    protected void SetArrowHighlightState(PlayerSettingsItemDirection direction, Color highlightColor)
    {
        if (_LeftArrow != null)
        {
            _LeftArrow.color = direction == PlayerSettingsItemDirection.Left ? highlightColor : _ArrowColor;
        }

        if (_RightArrow != null)
        {
            _RightArrow.color = direction == PlayerSettingsItemDirection.Right ? highlightColor : _ArrowColor;
        }
    }
}
