using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A player's (or heart drop side's) round wins on the in-game GUI: one RoundIcon child for each
/// round to win, in child order, the won ones showing as won.
/// </summary>
public class PlayerRoundWins : MonoBehaviour
{
	private int _PlayerIndex;

	private List<RoundIcon> _RoundIcons;

	private void FindRoundIcons()
	{
		if (_RoundIcons == null)
		{
			_RoundIcons = new List<RoundIcon>(GetComponentsInChildren<RoundIcon>(true));
		}
	}

	/// <summary>
	/// The player index (or heart drop side index) whose wins are shown.
	/// </summary>
	public void SetIndex(int index)
	{
		_PlayerIndex = index;
	}

	public void SetColor(Color colorToSet)
	{
		FindRoundIcons();
		foreach (RoundIcon roundIcon in _RoundIcons)
		{
			roundIcon.SetColor(colorToSet);
		}
	}

	/// <summary>
	/// Shown only when the match is played in rounds.
	/// </summary>
	public void TryShowRounds()
	{
		if (MatchOptions.HasRounds)
		{
			Show();
		}
		else
		{
			Hide();
		}
	}

	public void Show()
	{
		gameObject.SetActive(true);
		FindRoundIcons();

		int roundsWon = RoundWinController.GetRoundsWon(_PlayerIndex);

		for (int i = 0; i < _RoundIcons.Count; i++)
		{
			RoundIcon roundIcon = _RoundIcons[i];

			if (i < MatchOptions.Rounds)
			{
				roundIcon.Show();

				if (i < roundsWon)
				{
					roundIcon.SetToRoundWon();
				}
				else
				{
					roundIcon.SetToOriginal();
				}
			}
			else
			{
				roundIcon.Hide();
			}
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
