/*
 * When its carousel icon is triggered, records the configured challenge type, plays a select sound
 * and advances the parent carousel screen; nothing happens unless both the parent selector and its
 * screen exist.
 */
using UnityEngine;

public class ChallengeTypeSelectObject : CarouselTypeSelectObject
{
	[SerializeField]
	private ChallengeModeType _ChallengeType;
	
	public override void IconTriggered()
	{
		if(ParentSelector != null)
		{
			CarouselBaseScreen carouselParent = ParentSelector.BaseSelectScreen;
			if(carouselParent != null)
			{
				ChallengeLevelManager.CurrentChallengeType = _ChallengeType;

				SingletonBase<SFXManager>.Instance.PlaySound("SFX_UISelectOption", 1f, false);
				carouselParent.ContinueToNextScreen();
			}
		}
	}
}
