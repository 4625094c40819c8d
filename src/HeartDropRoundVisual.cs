/*
 * Before showing the round banner, shows the gamepad sprite when the first recent round winner is
 * index 0 and the narwhals sprite when it is index 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HeartDropRoundVisual : GameMatchVisual
{
	[SerializeField]
	private UISprite _GamepadSprite = null;
	[SerializeField]
	private UISprite _NarwhalsSprite = null;

	public override float Show(EndGameType endGameCondition)
	{
		IEnumerable<int> winnerIndices = RoundWinController.GetMostRecentRoundWinners();

		// First throws on an empty sequence, and indices other than 0 or 1 hide both sprites.
		int roundWinnerIndex = winnerIndices.First();

		_GamepadSprite.gameObject.SetActive(roundWinnerIndex == 0);
		_NarwhalsSprite.gameObject.SetActive(roundWinnerIndex == 1);

		return base.Show(endGameCondition);
	}
}
