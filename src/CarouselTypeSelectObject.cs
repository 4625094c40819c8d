using UnityEngine;

/// <summary>
/// Carousel icon standing for one choice of a kind (a match type, a challenge type, a difficulty).
/// It is drawn at full strength while selected and faded while not, and plays the select sound as it
/// is triggered; the subclasses record their choice before passing the trigger on.
/// </summary>
public class CarouselTypeSelectObject : CarouselSceneObject
{
    [SerializeField]
    private float _PartialHighlightAlpha = 0.5f;

    public override void IconSelected()
    {
        SetToFullHighlight();
        base.IconSelected();
    }

    public override void IconDeselected()
    {
        SetToPartialHighlight();
        base.IconDeselected();
    }

    public override void SetToFullHighlight()
    {
        SetSpriteAlpha(1f);
        base.SetToFullHighlight();
    }

    public override void SetToPartialHighlight()
    {
        SetSpriteAlpha(_PartialHighlightAlpha);
        base.SetToPartialHighlight();
    }

    public override void IconTriggered()
    {
        SingletonBase<SFXManager>.Instance.PlaySound("SFX_UISelectOption", 1f, false);
        base.IconTriggered();
    }
}
