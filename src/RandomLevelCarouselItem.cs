/*
 * Carousel entry that, when a parent selector and base screen exist, turns on random level
 * selection, sets the current level to the next random one and continues to the next screen.
 */
using UnityEngine;

public class RandomLevelCarouselItem : LevelSelectWorldObject
{
    public override void IconTriggered()
    {
        if (ParentSelector != null)
        {
            CarouselBaseScreen baseSelectScreen = ParentSelector.BaseSelectScreen;
            if (baseSelectScreen != null)
            {
                RandomLevelSelector.IsUsingRandomLevelSelection = true;
                LevelSelect.CurrentLevel = RandomLevelSelector.GetNextRandomLevel();
                baseSelectScreen.ContinueToNextScreen();
            }
        }
    }
}
