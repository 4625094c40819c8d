/*
 * Shows the round-win banner. The bottom label lists the winners as player tags or team names. The
 * text, its effect, the bottom label and the paint stroke are recolored for a single winner or a
 * single winning team; otherwise they fall back to the colors captured from the scene. The default
 * colors are read once and reused, so later recolors can be undone.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public class RoundWinVisual : GameMatchVisual
{
	/// <summary>
	/// Set once the defaults are read, so later calls never capture colors that SetVisualColors has
	/// already changed.
	/// </summary>
	private bool _HaveFoundDefaultColors = false;
	private Color _DefaultTextColor = Color.white;
	private Color _DefaultPaintStrokeColor = Color.white;
	private Color _DefaultBottomLabelColor = Color.white;
	private Color _DefaultEffectColor = Color.white;

	[SerializeField]
	private UILabel _BottomLabelInfo = null;

	private void Awake()
	{
		GetDefaultColors();
	}

	// Get the default colors if we havent already
	private void GetDefaultColors()
	{
		// We dont need to do it again
		if(_HaveFoundDefaultColors)
		{
			return;
		}

		// All four referenced widgets must be assigned here.
		_DefaultTextColor = _EndGameText.color;
		_DefaultPaintStrokeColor = _PaintStroke.color;
		_DefaultBottomLabelColor = _BottomLabelInfo.color;
		_DefaultEffectColor = _EndGameText.effectColor;

		// Set that we have been found now
		_HaveFoundDefaultColors = true;
	}

	public override float Show(EndGameType endGameCondition)
	{
		// The winner text and colors are applied before the base Show activates the object.
		_BottomLabelInfo.text = GetWinnerText();

		SetColors();

		SingletonBase<SFXManager>.Instance.PlaySound( "SFX_UIPoint", 1 );

		return base.Show(endGameCondition);
	}

	private void SetColors()
	{
		// Captures the defaults first, because on an object that starts inactive Awake has not yet
		// run when Show gets here.
		GetDefaultColors();

		IEnumerable<int> winnerIndices = RoundWinController.GetMostRecentRoundWinners();

		if( PlayerSettingsContainer.IsInTeamMode )
		{
			bool onlyOneTeamWon = DetermineIfOnlyOneTeamWon(winnerIndices);

			if( onlyOneTeamWon )
			{
				// Any winner's settings will do, since all winners share one team. The team's
				// primary color goes to the text and bottom label, and the first winner's status
				// bar color goes to the effect and stroke.
				int winnerIndex = winnerIndices.First();
				PlayerSettings winnerSettings = PlayerSettingsContainer.GetPlayerSettings( winnerIndex );
				PlayerColors playerColors = winnerSettings._Color;

				Color mainColor = PlayerColorContainer.GetPrimaryTeamColor( winnerSettings._Team );

				SetVisualColors( mainColor, playerColors.statusBarColor );
			}
			else
			{
				SetColorsToDefault();
			}
		}
		// Free for all
		else
		{
			// A tie between several players keeps the default colors.
			if(winnerIndices.Count() == 1)
			{
				int winnerIndex = winnerIndices.First();

				PlayerColors playerColors = PlayerSettingsContainer.GetPlayerSettings( winnerIndex )._Color;

				SetVisualColors( playerColors.bodyColor, playerColors.statusBarColor );
			}
			else
			{
				SetColorsToDefault();
			}
		}
	}

	private void SetVisualColors(Color mainColor, Color backdropColor)
	{
		_EndGameText.color = mainColor;
		_EndGameText.effectColor = backdropColor;
		_BottomLabelInfo.color = mainColor;
		_PaintStroke.color = backdropColor;
	}

	/// <summary>
	/// Returns true when every winner shares the first winner's team, and also when there are no
	/// winners. Teams Red, Red give true, while Red, Blue give false at the second entry.
	/// </summary>
	private static bool DetermineIfOnlyOneTeamWon(IEnumerable<int> winnerIndices)
	{
		bool onlyOneTeamWon = true;
		TeamColor? winningTeamColor = null;
		foreach( int winnerIndex in winnerIndices )
		{
			TeamColor currentWinningTeamColor = PlayerSettingsContainer.GetPlayerSettings( winnerIndex )._Team;

			if( winningTeamColor.HasValue )
			{
				if( currentWinningTeamColor != winningTeamColor || !winningTeamColor.HasValue )
				{
					onlyOneTeamWon = false;
					break;
				}
			}

			winningTeamColor = currentWinningTeamColor;
		}

		return onlyOneTeamWon;
	}

	private void SetColorsToDefault()
	{
		_EndGameText.color = _DefaultTextColor;
		_EndGameText.effectColor = _DefaultEffectColor;
		_BottomLabelInfo.color = _DefaultBottomLabelColor;
		_PaintStroke.color = _DefaultPaintStrokeColor;
	}

	private string GetWinnerText()
	{
		string winnerText;
		IEnumerable<int> winnerIndices = RoundWinController.GetMostRecentRoundWinners();

		if( PlayerSettingsContainer.IsInTeamMode )
		{
			winnerText = GetTeamWinnerText(winnerIndices);
		}
		else
		{
			winnerText = GetFreeForAllWinnerText(winnerIndices);
		}

		return winnerText;
	}

	private string GetFreeForAllWinnerText(IEnumerable<int> winnerIndices)
	{
		StringBuilder winners = new StringBuilder();

		int currentIndex = 1;
		foreach(int winnerIndex in winnerIndices)
		{
			// Winner indices 0 and 2 produce "p1 p3".
			winners.Append("p" + (winnerIndex + 1));

			// Count re-enumerates the winners on each pass to decide whether a separator follows.
			if(currentIndex < winnerIndices.Count())
			{
				winners.Append(" ");
			}

			currentIndex++;
		}

		return winners.ToString();
	}

	private string GetTeamWinnerText(IEnumerable<int> winnerIndices)
	{
		StringBuilder winners = new StringBuilder();

		// Use this to only get each team once
		List<TeamColor> winningTeams = new List<TeamColor>();
		// Duplicate teams are dropped and first-seen order is kept.
		foreach(int winnerIndex in winnerIndices)
		{
			TeamColor winningTeamColor = PlayerSettingsContainer.GetPlayerSettings( winnerIndex )._Team;

			if(!winningTeams.Contains(winningTeamColor))
			{
				winningTeams.Add(winningTeamColor);
			}
		}

		int currentIndex = 1;
		foreach(TeamColor teamColor in winningTeams)
		{
			// Winners on Blue, Blue and Red give "blue pink".
			winners.Append( GetTeamName(teamColor) );

			if(currentIndex < winningTeams.Count)
			{
				winners.Append(" ");
			}

			currentIndex++;
		}

		return winners.ToString();
	}

	private string GetTeamName(TeamColor teamColor)
	{
		switch( teamColor )
		{
			case TeamColor.Red:
				// The Red team is labelled pink, and colors without a case give an empty name.
				return "pink";
			case TeamColor.Blue:
				return "blue";
			case TeamColor.Green:
				return "green";
			case TeamColor.Yellow:
				return "yellow";
		}

		return string.Empty;
	}

	private string GetPlayerColorHex( int playerIndex )
	{
		PlayerColors playerColors = PlayerSettingsContainer.GetPlayerSettings( playerIndex )._Color;
		// Wraps the body color's hex digits in square brackets.
		string playerColorHex = "[" + ColorToHex( playerColors.bodyColor ) + "]";

		return playerColorHex;
	}

	private string ColorToHex(Color32 color)
	{
		// The Color converts to a Color32 with channels from 0 to 255, each written as two
		// uppercase hex digits, so pure red gives FF0000.
		return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
	}
}
