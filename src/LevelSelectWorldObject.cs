/*
 * Carousel world icon that shows full colour and turns on its child particle systems while
 * selected, and dims to half brightness with particles off otherwise.
 */
using UnityEngine;

public class LevelSelectWorldObject : CarouselSceneObject
{
    [SerializeField]
    public int worldNumber;

    private ParticleSystem[] _Particles;

    protected override void Awake()
    {
        // The particles are collected before the base Awake and switched off at once, so they stay
        // hidden until the icon is first selected. Inactive children are not included in the
        // search.
        _Particles = GetComponentsInChildren<ParticleSystem>();
        SetParticleSystemState(false);

        base.Awake();
    }

    public override void IconSelected()
    {
        SetToFullHighlight();
        SetParticleSystemState(true);

        base.IconSelected();
    }

    public override void IconDeselected()
    {
        SetToPartialHighlight();
        SetParticleSystemState(false);

        base.IconDeselected();
    }

    public override void SetToFullHighlight()
    {
        SetSpriteColorOverlay(new Color(1.0f, 1.0f, 1.0f));

        base.SetToFullHighlight();
    }

    public override void SetToPartialHighlight()
    {
        SetSpriteColorOverlay(new Color(0.5f, 0.5f, 0.5f));

        base.SetToPartialHighlight();
    }

    public override void IconTriggered()
    {
        base.IconTriggered();
    }

    private void SetParticleSystemState(bool isEnabled)
    {
        foreach (var particle in _Particles)
        {
            particle.gameObject.SetActive(isEnabled);
        }
    }
}
