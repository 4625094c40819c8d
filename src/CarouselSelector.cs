using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the icons of a carousel screen (the CarouselSceneObjects below it, in hierarchy order) along
/// a path. The selected icon sits at the middle of the path and the others are spread evenly around
/// it, wrapping round from one end to the other. Left and right turn the carousel one icon, continue
/// triggers the selected icon unless it is locked, and the screen's back closes the options that the
/// icon opened.
/// </summary>
public class CarouselSelector : MonoBehaviour
{
    private const float SelectedPathPercent = 0.5f;

    [SerializeField]
    private PathRoot _Path;

    /// <summary>
    /// Seconds of every move, fade and options tween of the carousel.
    /// </summary>
    [SerializeField]
    private float _MoveTime = 0.4f;

    private CarouselSceneObject[] _Icons;
    private int _SelectedIndex;
    private bool _HasEntered;
    private bool _IsInOptionsSelection;
    private CarouselBaseScreen _BaseSelectScreen;

    /// <summary>
    /// Set by the icons while one of their move tweens runs; the carousel takes no input meanwhile.
    /// </summary>
    public bool IsAnimating { get; set; }

    public float MoveTime
    {
        get { return _MoveTime; }
    }

    /// <summary>
    /// True while the selected icon's options are open (from the trigger until the end of the
    /// frame in which they are left).
    /// </summary>
    public bool IsInOptionsSelection
    {
        get { return _IsInOptionsSelection; }
    }

    public CarouselBaseScreen BaseSelectScreen
    {
        get { return _BaseSelectScreen; }
    }

    /// <summary>
    /// Gathered on first use, inactive icons too, each told its carousel and place.
    /// </summary>
    private CarouselSceneObject[] Icons
    {
        get
        {
            if (_Icons == null)
            {
                _Icons = GetComponentsInChildren<CarouselSceneObject>(true);
                for (int i = 0; i < _Icons.Length; i++)
                {
                    _Icons[i].Initialize(this, i);
                }
            }
            return _Icons;
        }
    }

    public void SetMenuScreen(CarouselBaseScreen screen)
    {
        _BaseSelectScreen = screen;
    }

    /// <summary>
    /// The first time, or when a reset is allowed, the carousel starts over: options closed, the
    /// first icon selected and every icon put in its place. Otherwise it is left as it was, its
    /// options open if they were.
    /// </summary>
    public void Enter(bool allowReset)
    {
        if (_HasEntered && !allowReset)
        {
            return;
        }

        _HasEntered = true;
        ResetCarousel();
    }

    private void ResetCarousel()
    {
        bool wasInOptionsSelection = _IsInOptionsSelection;
        int previousSelectedIndex = _SelectedIndex;
        _IsInOptionsSelection = false;
        StopAllCoroutines();

        // The screen is only known from the second Enter on (it is set just after Enter); an
        // option item it still has selected would otherwise take the carousel's input.
        if (_BaseSelectScreen != null)
        {
            _BaseSelectScreen.SelectedMenuItem = null;
        }

        _SelectedIndex = 0;

        for (int i = 0; i < Icons.Length; i++)
        {
            CarouselSceneObject icon = Icons[i];
            icon.ForceHideOptionsContainer();
            icon.Reset();
            icon.ResetPosition();
            icon.IconDeselected();

            // The path tween stops every tween of the icon, so the fade back in comes after it.
            float percent = GetPathPercent(i);
            icon.TweenToPercent(percent, percent, _Path);
            if (wasInOptionsSelection && i != previousSelectedIndex)
            {
                icon.FadeIconIn();
            }
        }

        if (Icons.Length > 0)
        {
            Icons[_SelectedIndex].IconSelected();
        }
    }

    /// <summary>
    /// Called by the screen every frame: the continue button triggers the selected icon, unless
    /// the options are open, the carousel is turning or the icon is locked in this version.
    /// </summary>
    public void UpdateSelector(IEnumerable<IPlayerControl> menuControls)
    {
        if (_IsInOptionsSelection || IsAnimating || Icons.Length == 0)
        {
            return;
        }

        foreach (IPlayerControl menuControl in menuControls)
        {
            if (menuControl.CheckContinueButton())
            {
                TriggerSelectedIcon();
                break;
            }
        }
    }

    private void TriggerSelectedIcon()
    {
        CarouselSceneObject icon = Icons[_SelectedIndex];
        if (!icon.IsSelectable())
        {
            return;
        }

        icon.IconTriggered();
    }

    /// <summary>
    /// The arrows of the screen: left and right turn the carousel while no options are open.
    /// </summary>
    public void OnSelect(KeyCode key)
    {
        if (_IsInOptionsSelection || IsAnimating)
        {
            return;
        }

        switch (key)
        {
            case KeyCode.LeftArrow:
                MoveSelection(-1);
                break;
            case KeyCode.RightArrow:
                MoveSelection(1);
                break;
        }
    }

    /// <summary>
    /// Selects the next icon in the direction; every icon slides one place along the path, and the
    /// one that wraps round comes in from beyond the far end instead of crossing the carousel.
    /// </summary>
    private void MoveSelection(int direction)
    {
        int count = Icons.Length;
        if (count < 2)
        {
            return;
        }

        float spacing = 1f / count;
        Icons[_SelectedIndex].IconDeselected();

        int[] previousOffsets = new int[count];
        for (int i = 0; i < count; i++)
        {
            previousOffsets[i] = GetOffset(i);
        }

        _SelectedIndex = (_SelectedIndex + direction + count) % count;

        for (int i = 0; i < count; i++)
        {
            float percent = GetPathPercent(i);
            bool wrapsRound = Mathf.Abs(GetOffset(i) - previousOffsets[i]) > 1;
            if (wrapsRound)
            {
                Icons[i].TweenToPercent(percent + direction * spacing, percent, _Path);
            }
            else
            {
                Icons[i].TweenToPercent(percent, _Path);
            }
        }

        Icons[_SelectedIndex].IconSelected();
    }

    /// <summary>
    /// Called by the triggered icon as it opens its options: the other icons fade out and the
    /// carousel hands its input to the options.
    /// </summary>
    public void HideUnselectedItems()
    {
        _IsInOptionsSelection = true;
        for (int i = 0; i < Icons.Length; i++)
        {
            if (i != _SelectedIndex)
            {
                Icons[i].FadeIconOut();
            }
        }
    }

    /// <summary>
    /// Closes the options: the icon goes back to its place and the others fade back in. The
    /// carousel takes input again from the next frame, so the back press that closed the options
    /// does not also leave the screen.
    /// </summary>
    public void LeaveModeOptionsSelect()
    {
        Icons[_SelectedIndex].LeaveOptionsSelect();
        for (int i = 0; i < Icons.Length; i++)
        {
            if (i != _SelectedIndex)
            {
                Icons[i].FadeIconIn();
            }
        }

        StartCoroutine(LeaveOptionsSelectionAtEndOfFrame());
    }

    private IEnumerator LeaveOptionsSelectionAtEndOfFrame()
    {
        yield return new WaitForEndOfFrame();
        _IsInOptionsSelection = false;
    }

    /// <summary>
    /// The icon's place relative to the selected one, from -count/2 up to (count - 1)/2, wrapping
    /// round.
    /// </summary>
    private int GetOffset(int index)
    {
        int count = Icons.Length;
        int offset = ((index - _SelectedIndex) % count + count) % count;
        if (offset >= count - count / 2)
        {
            offset -= count;
        }
        return offset;
    }

    /// <summary>
    /// E.g. four icons sit at 0, 0.25, 0.5 (the selected one) and 0.75.
    /// </summary>
    private float GetPathPercent(int index)
    {
        return SelectedPathPercent + GetOffset(index) * (1f / Icons.Length);
    }
}
