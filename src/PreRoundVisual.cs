/*
 * Plays the round-start sound and shows a banner with the localized begin-round text followed by
 * the next round number.
 */
using UnityEngine;

public class PreRoundVisual : GameMatchVisual
{
	public override float Show()
	{
		string textToShow = GetTextToShow();

		SingletonBase<SFXManager>.Instance.PlaySound("SFX_UIRoundStart", 1);

		return base.Show(textToShow);
	}

	private string GetTextToShow()
	{
		// Two completed rounds make this 3.
		int currentRoundNumber = RoundWinController.GetCurrentRounds() + 1;

		return Localization.Get( "Rounds_BeginRoundText" ) + " " + currentRoundNumber;
	}
}
