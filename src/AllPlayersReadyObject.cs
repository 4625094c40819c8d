/*
 * Shows a "ready" banner made of two UIWidgets, growing the background highlight's width from 0 to
 * 900 over 0.35 seconds with an iTween value tween that passes each intermediate float to
 * SetHighlightSize. Show does nothing while the banner is already showing, so the tween never
 * restarts mid-run. Hide stops any tween on this GameObject, snaps the width back to 0 and
 * deactivates both widgets.
 */
using UnityEngine;

public class AllPlayersReadyObject : MonoBehaviour
{
    [SerializeField]
    private UIWidget _BackgroundHighlight;

    [SerializeField]
    private UIWidget _ReadyTextObject;

    private bool _IsShowing;

    #region Properties

    public bool IsShowing
    {
        get { return _IsShowing; }
        set { _IsShowing = value; }
    }

    #endregion Properties

    #region Show/Hide

    public void Show()
    {
        // Repeated Show calls while shown return here, so the grow animation does not restart from
        // width 0.
        if (_IsShowing)
        {
            return;
        }

        _IsShowing = true;

        TweenHighlightBackground();

        SetWidgetState(_BackgroundHighlight, true);
        SetWidgetState(_ReadyTextObject, true);
    }

    public void Hide()
    {
        _IsShowing = false;

        // A grow tween still running is stopped, and the width is reset to 0 so the next Show
        // grows from nothing.
        iTween.Stop(gameObject);
        SetHighlightSize(0);

        SetWidgetState(_BackgroundHighlight, false);
        SetWidgetState(_ReadyTextObject, false);
    }

    #endregion Show/Hide

    #region Tweens

    private void TweenHighlightBackground()
    {
        // iTween calls the method named by "onupdate" on this GameObject by name, so the string
        // must match HighlightBackgroundSizeChanged exactly.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0f,
            "to", 900f,
            "time", 0.35f,
            "easetype", iTween.EaseType.easeInOutQuad,
            "onupdate", "HighlightBackgroundSizeChanged"));
    }

    #endregion Tweens

    #region Tween Consumers

    private void HighlightBackgroundSizeChanged(float targetSize)
    {
        // The float is truncated toward zero, e.g. 449.7 becomes width 449.
        SetHighlightSize((int)targetSize);
    }

    #endregion Tween Consumers

    private void SetHighlightSize(int x)
    {
        if (_BackgroundHighlight == null)
        {
            return;
        }

        _BackgroundHighlight.SetDimensions(x, _BackgroundHighlight.height);
    }

    #region Helper Functions

    private void SetWidgetState(UIWidget widget, bool isEnabled)
    {
        if (widget == null)
        {
            return;
        }

        widget.gameObject.SetActive(isEnabled);
    }

    #endregion Helper Functions
}
