using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The settings of every player slot (index 0 to PlayerManager.MaxPlayers - 1) and whether the
/// match is played in teams.
/// </summary>
public static class PlayerSettingsContainer
{
	private static PlayerSettings[] _PlayerSettings = CreateSettings();

	private static bool _IsInTeamMode;

	public static bool IsInTeamMode
	{
		get { return _IsInTeamMode; }
		set { _IsInTeamMode = value; }
	}

	public static PlayerSettings GetPlayerSettings(int playerIndex)
	{
		return _PlayerSettings[playerIndex];
	}

	/// <summary>
	/// Both players are on the same team; players are found by their number (1-based).
	/// </summary>
	public static bool AreSameTeam(Player playerA, Player playerB)
	{
		return AreSameTeam(playerA.PlayerNumber - 1, playerB.PlayerNumber - 1);
	}

	/// <summary>
	/// Both slots are on the same team.
	/// </summary>
	public static bool AreSameTeam(int playerIndexA, int playerIndexB)
	{
		return _PlayerSettings[playerIndexA]._Team == _PlayerSettings[playerIndexB]._Team;
	}

	/// <summary>
	/// The players of the match on the player's team, the player included.
	/// </summary>
	public static List<Player> GetTeamMates(Player player)
	{
		return PlayerManager.ActiveAndDefeatedPlayers.Where(teamMate => AreSameTeam(player, teamMate)).ToList();
	}

	public static void SetTeam(int playerIndex, TeamColor team)
	{
		_PlayerSettings[playerIndex]._Team = team;
	}

	public static void SetCostume(int playerIndex, CostumeData costume, CostumePartType costumeType)
	{
		if (costumeType == CostumePartType.Head)
		{
			_PlayerSettings[playerIndex]._HeadCostume = costume;
		}
		else
		{
			_PlayerSettings[playerIndex]._BodyCostume = costume;
		}
	}

	/// <summary>
	/// Takes the slot's costume off (no head or body piece chosen).
	/// </summary>
	public static void ResetPlayerCostumes(int playerIndex)
	{
		_PlayerSettings[playerIndex]._HeadCostume = default(CostumeData);
		_PlayerSettings[playerIndex]._BodyCostume = default(CostumeData);
	}

	public static void ResetAllPlayerCostumes()
	{
		for (int playerIndex = 0; playerIndex < _PlayerSettings.Length; playerIndex++)
		{
			ResetPlayerCostumes(playerIndex);
		}
	}

	/// <summary>
	/// Called just before players spawn (a versus match, a challenge level): takes off the costumes
	/// that are not in the running version. The kiosk demo has none, so there every slot is undressed
	/// (a computer still gets its head at spawn); the full game keeps what player select chose.
	/// </summary>
	public static void ResetCostumesIfNotInDemo()
	{
		if (DemoManager.GameVersionType == VersionType.Kiosk)
		{
			ResetAllPlayerCostumes();
		}
	}

	/// <summary>
	/// Every slot back to nothing chosen. The settings objects stay the same, so references held
	/// elsewhere see the reset.
	/// </summary>
	public static void ResetAllSettings()
	{
		foreach (PlayerSettings settings in _PlayerSettings)
		{
			settings._Color = null;
			settings._Team = default(TeamColor);
			settings._HeadCostume = default(CostumeData);
			settings._BodyCostume = default(CostumeData);
			settings._PlayerType = default(PlayerType);
		}
	}

	private static PlayerSettings[] CreateSettings()
	{
		PlayerSettings[] settings = new PlayerSettings[PlayerManager.MaxPlayers];
		for (int playerIndex = 0; playerIndex < settings.Length; playerIndex++)
		{
			settings[playerIndex] = new PlayerSettings();
		}
		return settings;
	}
}
