using UnityEngine;

/// <summary>
/// A sprite that grows or shrinks to a target size with a tween. The object given as
/// StartCallbackObject is told when the resize starts ("OnResizedSpriteStart") and when it ends
/// ("OnResizedSpriteComplete"). Reset puts the sprite back to the size it had when it woke.
/// </summary>
public class TweenResizedSprite : MonoBehaviour
{
    [SerializeField]
    private UIWidget _Sprite;

    [SerializeField]
    private Vector2 _TargetSize;

    [SerializeField]
    private float _ResizeTime = 0.5f;

    [SerializeField]
    private iTween.EaseType _EaseType = iTween.EaseType.easeOutCubic;

    private Vector2 _OriginalSize;

    public Vector2 TargetSize
    {
        get { return _TargetSize; }
        set { _TargetSize = value; }
    }

    public GameObject StartCallbackObject { get; set; }

    private void Awake()
    {
        _OriginalSize = new Vector2(_Sprite.width, _Sprite.height);
    }

    /// <summary>
    /// Resizes from the current size to TargetSize. It runs in real time, so a slowed match end
    /// does not slow it.
    /// </summary>
    public void ScaleToTargetSize()
    {
        iTween.StopByName(gameObject, "TweenResizedSprite");
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", new Vector2(_Sprite.width, _Sprite.height),
            "to", _TargetSize,
            "time", _ResizeTime,
            "name", "TweenResizedSprite",
            "easetype", _EaseType,
            "ignoretimescale", true,
            "onupdate", "SizeUpdated",
            "onstart", "OnResizedSpriteStart",
            "onstarttarget", StartCallbackObject,
            "oncomplete", "OnResizedSpriteComplete",
            "oncompletetarget", StartCallbackObject));
    }

    /// <summary>
    /// Stops a running resize and gives the sprite its original size back.
    /// </summary>
    public void Reset()
    {
        iTween.StopByName(gameObject, "TweenResizedSprite");
        SetSize(_OriginalSize);
    }

    private void SizeUpdated(Vector2 size)
    {
        SetSize(size);
    }

    private void SetSize(Vector2 size)
    {
        _Sprite.SetDimensions((int)size.x, (int)size.y);
    }
}
