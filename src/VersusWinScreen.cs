/*
 * Versus results screen with one podium per player number; it shows only the podiums whose player
 * is active or defeated, but hides and resets all of them.
 */
using UnityEngine;

using System.Linq;

public class VersusWinScreen : BaseScoreScreen {

	[SerializeField]
	private PlayerResultsObject[] _ResultObjects;

	protected override void ResetResultObjects () {
		
		foreach (PlayerResultsObject result in _ResultObjects) {
			
			result.Reset();
		}
	}

	protected override void ShowResultObjects () {

		var rankings = GetRankings();

		SingletonBase<SFXManager>.Instance.PlaySound("SFX_UIsummaryPodiumsRise",0.9f);

		//Filter out any results that aren't in the game
		var showObjects = _ResultObjects.Where(result => PlayerManager.ActiveAndDefeatedPlayers.Any (player => player.PlayerNumber == result.PlayerNumber ));

		foreach (PlayerResultsObject result in showObjects) {
			
			// Rankings are keyed from 0, so player number 3 reads rankings[2].
			result.Rank = rankings[result.PlayerNumber - 1];
			
			result.Show();
		}
	}

	protected override void HideResultObjects () {
		
		foreach (PlayerResultsObject result in _ResultObjects) {
			
			result.Hide();
		}
	}
}
