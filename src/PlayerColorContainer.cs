using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The colours players pick from in player select: one palette for free-for-all and, for team
/// play, a set of shades per team. A colour is taken while its HasBeenChosen is set.
/// </summary>
public static class PlayerColorContainer
{
	private static List<PlayerColors> _PlayerSelectColors = new List<PlayerColors>
	{
		CreateColor(0.90f, 0.15f, 0.15f),	// red
		CreateColor(0.15f, 0.40f, 0.95f),	// blue
		CreateColor(0.20f, 0.80f, 0.25f),	// green
		CreateColor(0.95f, 0.85f, 0.15f),	// yellow
		CreateColor(1.00f, 0.55f, 0.10f),	// orange
		CreateColor(0.60f, 0.25f, 0.85f),	// purple
		CreateColor(1.00f, 0.45f, 0.75f),	// pink
		CreateColor(0.20f, 0.85f, 0.90f)	// cyan
	};

	private static List<TeamColors> _TeamColors = new List<TeamColors>
	{
		CreateTeam(TeamColor.Red, new Color(0.90f, 0.15f, 0.15f)),
		CreateTeam(TeamColor.Blue, new Color(0.15f, 0.40f, 0.95f)),
		CreateTeam(TeamColor.Green, new Color(0.20f, 0.80f, 0.25f)),
		CreateTeam(TeamColor.Yellow, new Color(0.95f, 0.85f, 0.15f))
	};

	/// <summary>
	/// Every colour currently taken, from the palette and the team shades.
	/// </summary>
	public static List<PlayerColors> GetPlayerSelectColors()
	{
		List<PlayerColors> chosenColors = _PlayerSelectColors.FindAll(color => color.HasBeenChosen);
		foreach (TeamColors teamColors in _TeamColors)
		{
			chosenColors.AddRange(teamColors._PlayerColors.FindAll(color => color.HasBeenChosen));
		}
		return chosenColors;
	}

	/// <summary>
	/// True when no other slot's settings hold this colour; false for no colour.
	/// </summary>
	public static bool IsOnlySlotWithColor(PlayerReadyUp slot, PlayerColors color)
	{
		if (color == null)
		{
			return false;
		}

		for (int playerIndex = 0; playerIndex < PlayerManager.MaxPlayers; playerIndex++)
		{
			if (playerIndex != slot.PlayerIndex && PlayerSettingsContainer.GetPlayerSettings(playerIndex)._Color == color)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Takes the next free palette colour after the current one in the given direction (wrapping
	/// around; None counts as Right) and gives the current one back. With no current colour, Right
	/// starts at the first colour and Left at the last. Null when every other colour is taken.
	/// </summary>
	public static PlayerColors SelectNextColor(PlayerSettingsItemDirection direction, PlayerColors currentColor)
	{
		int count = _PlayerSelectColors.Count;
		int step = direction == PlayerSettingsItemDirection.Left ? -1 : 1;
		int startIndex = _PlayerSelectColors.IndexOf(currentColor);
		if (startIndex < 0)
		{
			startIndex = step > 0 ? -1 : count;
		}

		for (int offset = 1; offset <= count; offset++)
		{
			int index = ((startIndex + step * offset) % count + count) % count;
			PlayerColors candidate = _PlayerSelectColors[index];
			if (!candidate.HasBeenChosen)
			{
				ReleaseColor(currentColor);
				candidate.HasBeenChosen = true;
				return candidate;
			}
		}
		return null;
	}

	/// <summary>
	/// Gives a colour back so another slot can take it; no colour is ignored.
	/// </summary>
	public static void ReleaseColor(PlayerColors color)
	{
		if (color != null)
		{
			color.HasBeenChosen = false;
		}
	}

	/// <summary>
	/// Gives every palette colour and team shade back.
	/// </summary>
	public static void ReleaseAllColors()
	{
		foreach (PlayerColors color in _PlayerSelectColors)
		{
			color.HasBeenChosen = false;
		}
		foreach (TeamColors teamColors in _TeamColors)
		{
			foreach (PlayerColors color in teamColors._PlayerColors)
			{
				color.HasBeenChosen = false;
			}
		}
	}

	/// <summary>
	/// Takes a free shade of the team; when the team is full the following teams are tried in
	/// order and team is changed to the one that had room. False when every team is full.
	/// </summary>
	public static bool TryGetTeamColor(ref TeamColor team, out PlayerColors color)
	{
		int startIndex = GetTeamIndex(team);
		for (int offset = 0; offset < _TeamColors.Count; offset++)
		{
			TeamColors teamColors = _TeamColors[(startIndex + offset) % _TeamColors.Count];
			if (teamColors.GetNextPlayerColor(out color))
			{
				team = teamColors._TeamColor;
				return true;
			}
		}
		color = null;
		return false;
	}

	/// <summary>
	/// Moves to the next team in the direction (wrapping around) that has a free shade, takes the
	/// shade and changes team. The old shade is not given back here (RemoveTeamColor does that).
	/// False, with team unchanged, when no other team has room.
	/// </summary>
	public static bool ChangeTeamColor(ref TeamColor team, PlayerSettingsItemDirection direction, out PlayerColors color)
	{
		int count = _TeamColors.Count;
		int step = direction == PlayerSettingsItemDirection.Left ? -1 : 1;
		int startIndex = GetTeamIndex(team);
		for (int offset = 1; offset < count; offset++)
		{
			TeamColors teamColors = _TeamColors[((startIndex + step * offset) % count + count) % count];
			if (teamColors.GetNextPlayerColor(out color))
			{
				team = teamColors._TeamColor;
				return true;
			}
		}
		color = null;
		return false;
	}

	/// <summary>
	/// Gives a team shade back; anything else is ignored.
	/// </summary>
	public static void RemoveTeamColor(PlayerColors color)
	{
		foreach (TeamColors teamColors in _TeamColors)
		{
			if (teamColors.TryRemoveColor(color))
			{
				return;
			}
		}
	}

	/// <summary>
	/// The team's own colour (its first shade).
	/// </summary>
	public static Color GetPrimaryTeamColor(TeamColor team)
	{
		return _TeamColors[GetTeamIndex(team)]._PlayerColors[0].bodyColor;
	}

	private static int GetTeamIndex(TeamColor team)
	{
		return _TeamColors.FindIndex(teamColors => teamColors._TeamColor == team);
	}

	/// <summary>
	/// A colour whose status bar shade is the body colour darkened to 60% and whose highlighted
	/// text is the body colour taken 40% toward white.
	/// </summary>
	private static PlayerColors CreateColor(float r, float g, float b)
	{
		Color bodyColor = new Color(r, g, b);
		return new PlayerColors(bodyColor, new Color(r * 0.6f, g * 0.6f, b * 0.6f), Color.Lerp(bodyColor, Color.white, 0.4f));
	}

	/// <summary>
	/// A team with one shade per possible player: the team colour, then lighter and darker ones.
	/// </summary>
	private static TeamColors CreateTeam(TeamColor team, Color primary)
	{
		TeamColors teamColors = new TeamColors();
		teamColors._TeamColor = team;
		teamColors._PlayerColors.Add(CreateColor(primary.r, primary.g, primary.b));
		teamColors._PlayerColors.Add(CreateColor(Mathf.Lerp(primary.r, 1f, 0.4f), Mathf.Lerp(primary.g, 1f, 0.4f), Mathf.Lerp(primary.b, 1f, 0.4f)));
		teamColors._PlayerColors.Add(CreateColor(primary.r * 0.7f, primary.g * 0.7f, primary.b * 0.7f));
		teamColors._PlayerColors.Add(CreateColor(Mathf.Lerp(primary.r, 1f, 0.7f), Mathf.Lerp(primary.g, 1f, 0.7f), Mathf.Lerp(primary.b, 1f, 0.7f)));
		return teamColors;
	}
}
