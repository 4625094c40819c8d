using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The options of a carousel icon (a match type's rounds, lives, time limit...; a world's levels),
/// opened beside the icon when it is triggered. While they are open the items are the selection of
/// the carousel screen, which moves through them and steps their values; closing them hands the
/// selection back to the carousel and remembers where it was for the next time they open.
/// </summary>
public class CarouselOptionsContainer : MonoBehaviour
{
    [SerializeField]
    protected List<MenuItemBase> _OptionItems = new List<MenuItemBase>();

    /// <summary>
    /// The item selected when the options first open, and again after a reset.
    /// </summary>
    [SerializeField]
    private MenuItemBase _DefaultSelectedItem;

    protected MenuItemBase _CurrentSelectedItem;

    protected CarouselSceneObject _ParentIcon;

    protected CarouselBaseScreen _BaseScreen;

    private Vector3 _OriginalScale;
    private bool _HasOriginalScale;

    /// <summary>
    /// The icon opening these options; its carousel's screen is the one the items report to.
    /// </summary>
    public void SetParentIcon(CarouselSceneObject parentIcon)
    {
        _ParentIcon = parentIcon;
        _BaseScreen = parentIcon.ParentSelector.BaseSelectScreen;
    }

    /// <summary>
    /// Opens the options, growing from nothing, with each item showing its current value and the
    /// remembered item (or the default one) selected on the screen.
    /// </summary>
    public virtual void Show()
    {
        StopScaleTween();
        gameObject.SetActive(true);

        foreach (MenuItemBase item in _OptionItems)
        {
            if (item == null)
            {
                continue;
            }
            item.SetScreen(_BaseScreen);
            // Another match type's options may have changed a shared value since they were last open.
            item.SendMessage("ShowValue", SendMessageOptions.DontRequireReceiver);
        }

        if (_CurrentSelectedItem == null)
        {
            _CurrentSelectedItem = _DefaultSelectedItem;
        }
        _BaseScreen.SelectedMenuItem = _CurrentSelectedItem;

        iTween.ScaleFrom(gameObject, iTween.Hash(
            "scale", Vector3.zero,
            "time", GetTweenTime(),
            "name", "OptionsScale",
            "easetype", iTween.EaseType.easeOutQuad));
    }

    /// <summary>
    /// Closes the options as the player leaves them: the selection is remembered and taken off
    /// the screen, and the options shrink away.
    /// </summary>
    public virtual void Hide()
    {
        _CurrentSelectedItem = _BaseScreen.SelectedMenuItem;
        if (_CurrentSelectedItem != null)
        {
            _CurrentSelectedItem.Unhighlight();
        }
        _BaseScreen.SelectedMenuItem = null;

        StopScaleTween();
        iTween.ScaleTo(gameObject, iTween.Hash(
            "scale", Vector3.zero,
            "time", GetTweenTime(),
            "name", "OptionsScale",
            "easetype", iTween.EaseType.easeInQuad,
            "oncomplete", "HideCompleted"));
    }

    /// <summary>
    /// Closes the options at once, without touching the screen's selection (the carousel is being
    /// reset). Hidden options stay active at no size, so that their items are found (a
    /// MenuItemLinker links only active ones) by a subclass's Show that builds them before it
    /// passes on to this one.
    /// </summary>
    public void ForceHide()
    {
        StopScaleTween();
        gameObject.SetActive(true);
        transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Back to the look of options never opened: the default item comes first again and no item
    /// is highlighted. Items already destroyed (generated rows) are passed over.
    /// </summary>
    public virtual void Reset()
    {
        _CurrentSelectedItem = _DefaultSelectedItem;
        foreach (MenuItemBase item in _OptionItems)
        {
            if (item == null)
            {
                continue;
            }
            item.Reset();
        }
    }

    /// <summary>
    /// The shrink ends at no size, where the options stay (active) until they are shown again.
    /// </summary>
    private void HideCompleted()
    {
        transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Stops a running grow or shrink and puts the scale back to the container's own.
    /// </summary>
    private void StopScaleTween()
    {
        if (!_HasOriginalScale)
        {
            _OriginalScale = transform.localScale;
            _HasOriginalScale = true;
        }
        iTween.StopByName(gameObject, "OptionsScale");
        transform.localScale = _OriginalScale;
    }

    private float GetTweenTime()
    {
        return _ParentIcon.ParentSelector.MoveTime;
    }
}
