/*
 * Carousel icon that, when triggered on a ChallengeLevelSelect screen, stores its difficulty in
 * the static ChallengeLevelSelect.LevelDifficulty before the base trigger runs.
 */
using UnityEngine;

public class LevelDifficultyCarouselObject : CarouselTypeSelectObject
{
    [SerializeField]
    private ChallengeLevelDifficulty _Difficulty;

    public override void IconTriggered()
    {
        var levelSelect = ParentSelector.BaseSelectScreen as ChallengeLevelSelect;

        if (levelSelect != null)
        {
            ChallengeLevelSelect.LevelDifficulty = _Difficulty;
        }

        base.IconTriggered();
    }
}
