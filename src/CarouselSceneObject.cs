/*
 * One icon on a carousel. It moves along a PathRoot by tweening a path fraction with iTween, sets
 * its draw depth from that fraction and fades its sprite alpha. When triggered it slides aside to
 * open an options container. The owning CarouselSelector supplies the tween duration and gets an
 * IsAnimating flag set when a tween starts and cleared when it completes. Initialize must be
 * called before any tween, since every tween reads the selector's MoveTime. Demo gating decides
 * whether the icon is selectable and whether its lock icon shows.
 */
using UnityEngine;

public class CarouselSceneObject : MonoBehaviour
{
    [SerializeField]
    private CarouselOptionsContainer _OptionsContainer;

    private PathRoot path;
    private CarouselSelector _ParentSelector;
    private int _Index;
    private float _CurrentPathPercentage;
    private CarouselTitle _Title;
    private UIWidget _IconSprite;
    private Vector3 _PreviousPathPosition;

    private DemoMenuItem _DemoItem;

    /// <summary>
    /// Alpha that FadeIconIn returns to. FadeIconOut and the highlight methods record it, and it is
    /// forced to 1 when the icon is triggered.
    /// </summary>
    private float _PreviousAlphaValue = 1f;

    public int Index
    {
        get { return _Index; }
    }

    public CarouselSelector ParentSelector
    {
        get { return _ParentSelector; }
    }
    

    protected virtual void Awake()
    {
        _Title = GetComponentInChildren<CarouselTitle>();
        _IconSprite = GetComponent<UIWidget>();
        _DemoItem = GetComponent<DemoMenuItem>();
        HideTitle();
    }

    public void Initialize(CarouselSelector selector, int index)
    {
        _ParentSelector = selector;
        _Index = index;
        SetToPartialHighlight();
    }

    public virtual void IconSelected()
    {
        ShowLockIcon();
        ShowTitle();
    }

    public bool IsSelectable()
    {
        if (_DemoItem != null)
        {
            return DemoManager.IsItemAllowedInCurrentGameType(_DemoItem.AllowedGameVersions);
        }
        return true;
    }

    void ShowLockIcon()
    {
        if (_DemoItem != null)
        {
            // The lock shows only for items the current game type does not allow; IconDeselected
            // clears it.
            _DemoItem.SetLockIconState(!DemoManager.IsItemAllowedInCurrentGameType(_DemoItem.AllowedGameVersions));
        }
    }

    public virtual void IconDeselected()
    {
        HideTitle();
        if (_DemoItem != null)
        {
            _DemoItem.SetLockIconState(false);
        }
    }

    public virtual void SetToFullHighlight()
    {
        _PreviousAlphaValue = GetSpriteAlpha();
    }

    public virtual void SetToPartialHighlight()
    {
        _PreviousAlphaValue = GetSpriteAlpha();
    }

    private float GetSpriteAlpha()
    {
        if (_IconSprite == null)
            return 1f;
        else
            return _IconSprite.alpha;
    }

    protected void SetSpriteAlpha(float alpha)
    {
        if (_IconSprite != null)
        {
            _IconSprite.alpha = alpha;
        }
    }

    protected void SetSpriteColorOverlay(Color colorOverlay)
    {
        if (_IconSprite == null) return;
        _IconSprite.color = colorOverlay;
    }

    private void ShowTitle()
    {
        if (_Title == null)
            return;
        _Title.Show();
    }

    private void HideTitle()
    {
        if (_Title == null)
            return;
        _Title.Hide();
    }

    public virtual void IconTriggered()
    {
        // Stored so LeaveOptionsSelect can tween back to the spot on the path that the icon left.
        _PreviousPathPosition = transform.localPosition;
        _PreviousAlphaValue = 1f;
        SetSpriteAlpha(1f);
        MoveIconToSide();
        _ParentSelector.HideUnselectedItems();
        ShowOptionsContainer();
    }

    void MoveIconToSide()
    {
        // A local position, since TweenPosition moves with islocal set.
        var targetPosition = new Vector3(-8f, 0f, 0f);
        this.TweenPosition(targetPosition);
    }

    public void LeaveOptionsSelect()
    {
        this.TweenPosition(_PreviousPathPosition);
        HideOptionsContainer();
    }

    void ShowOptionsContainer()
    {
        if (_OptionsContainer == null) return;
        _OptionsContainer.SetParentIcon(this);
        _OptionsContainer.Show();
    }

    void HideOptionsContainer()
    {
        if (_OptionsContainer == null) return;
        _OptionsContainer.Hide();
    }

    public void ForceHideOptionsContainer()
    {
        if (_OptionsContainer == null) return;
        _OptionsContainer.ForceHide();
    }

    void TweenAlpha(float from, float to)
    {
        // Stopping the named tween first keeps a fade in and a fade out from running at once.
        // Unlike the path tween, this one follows the time scale.
        iTween.StopByName(gameObject, "TweenAlpha");
        iTween.ValueTo(gameObject,        
            iTween.Hash(
            "from", from,
            "to", to,
            "name", "TweenAlpha",
            "time", _ParentSelector.MoveTime,
            "easetype", iTween.EaseType.easeInOutQuad,
            "onupdate", "TweenAlphaUpdate"));
    }

    void TweenAlphaUpdate(float alphaValue)
    {
        SetSpriteAlpha(alphaValue);
    }

    void TweenPosition(Vector3 targetPosition)
    {
        SetParentIsAnimatingState(true);

        iTween.MoveTo(gameObject,
            iTween.Hash(
            "position", targetPosition,
            "time", _ParentSelector.MoveTime,
            "easetype", iTween.EaseType.easeInOutQuad,
            "islocal", true,
            "oncomplete", "TweenPositionCompleted"));
    }

    void TweenPositionCompleted()
    {
        SetParentIsAnimatingState(false);
    }

    /// <summary>
    /// IsAnimating is a single flag on the selector, shared by all of its icons, so whichever icon
    /// completes a tween first clears it.
    /// </summary>
    public void SetParentIsAnimatingState(bool isAnimating)
    {
        _ParentSelector.IsAnimating = isAnimating;
    }

    public void TweenToPercent(float from, float to, PathRoot inPath)
    {
        SetParentIsAnimatingState(true);
        // Stops every iTween on this object before the path tween starts, including a running fade
        // or position tween.
        iTween.Stop(gameObject);
        path = inPath;
        iTween.ValueTo(gameObject,
            iTween.Hash(
            "from", from,
            "to", to,
            "time", _ParentSelector.MoveTime,
            "easetype", iTween.EaseType.easeOutCubic,
            "onupdate", "UpdatePosition",
            "oncomplete", "TweenPercentComplete",
            "ignoretimescale", true));
        // Depth and the stored fraction take the target value at once, not on completion, so the
        // two-argument overload chains from the target even if this tween is interrupted.
        SetIconDepth(to);
        _CurrentPathPercentage = to;
    }

    public void TweenToPercent(float to, PathRoot targetPath)
    {
        TweenToPercent(_CurrentPathPercentage, to, targetPath);
    }

    private void TweenPercentComplete()
    {
        SetParentIsAnimatingState(false);
    }

    /// <summary>
    /// Depth peaks at the middle of the path, e.g. 0.25 and 0.75 both give 5 and 0.5 gives 10.
    /// </summary>
    void SetIconDepth(float pathValue)
    {
        // Example: 0.9 gives 18, which is at or past the midpoint, so it becomes 2 and the title
        // sits at depth 4.
        var depth = (int)(pathValue * 20.0f);
        if(pathValue >= 0.5)
        {
            depth = 20 - depth;
        }

        if (_IconSprite != null)
        {
            _IconSprite.depth = depth;
        }

        SetTitleDepth(depth);
    }

    void SetTitleDepth(int depthValue)
    {
        if (_Title != null)
        {
            _Title.SetDepth(depthValue + 2);
        }
    }

    void UpdatePosition(float inPercent)
    {
        // Keeps PutOnPath between the start and the end of the path.
        inPercent = Mathf.Clamp(inPercent, 0f, 1f);
        iTween.PutOnPath(gameObject, path.PathNodes, inPercent);
    }

    public void SetActiveState(bool isEnabled)
    {
        gameObject.SetActive(isEnabled);
    }

    public void FadeIconOut()
    {
        // Needs the UIWidget found in Awake; the current alpha is kept for FadeIconIn.
        _PreviousAlphaValue = _IconSprite.alpha;
        TweenAlpha(_PreviousAlphaValue, 0f);
    }

    public void FadeIconIn()
    {
        TweenAlpha(_IconSprite.alpha, _PreviousAlphaValue);
    }

    public void ResetPosition()
    {
        transform.localPosition = Vector3.zero;
    }

    public void Reset()
    {
        if (_OptionsContainer != null)
        {
            _OptionsContainer.Reset();
        }
    }
}
