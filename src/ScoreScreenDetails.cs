/*
 * Activates itself and fills the primary and secondary score rows for one zero-based player index,
 * using the current match type's texts and sprites and RoundWinController's scores. The rounds row
 * appears only when the match has rounds.
 */
using UnityEngine;

using ExtensionMethods;

public class ScoreScreenDetails : MonoBehaviour {

	[SerializeField]
	private ScoreScreenDetail _PrimaryDetails;

	[SerializeField]
	private ScoreScreenDetail _SecondaryDetails;

	[SerializeField]
	private ScoreScreenDetail _RoundDetails;

	public void Show(int playerIndex) {
		gameObject.SetActive(true);

		SetLabelText(playerIndex);
	}

	private void SetLabelText(int playerIndex) {
		
		MatchTypeBase matchType = MatchTypeController.CurrentMatchType;

		_PrimaryDetails.SetValues(matchType.GetPrimaryScoreDisplayText(), 
                                  RoundWinController.GetPrimaryScore(playerIndex).ToString(),
		                          matchType.GetPrimaryDisplaySprite() );

		_SecondaryDetails.SetValues(matchType.GetSecondaryScoreDisplayText(), 
									RoundWinController.GetSecondaryScore(playerIndex).ToString(), 
			                        matchType.GetSecondaryDisplaySprite() );

		if (MatchOptions.HasRounds) {
			_RoundDetails.Show();
			// No sprite is passed, so the rounds row keeps whatever sprite it already shows.
			_RoundDetails.SetValues (Localization.Get( "RulesText_Rounds" ), RoundWinController.GetRoundsWon(playerIndex).ToString());
		} else {
			_RoundDetails.Hide ();
		}
	}
}
