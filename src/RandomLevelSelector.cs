using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Picks versus levels at random for players who leave the choice to the game; a rematch then
/// goes on to another random level.
/// </summary>
public static class RandomLevelSelector
{
	private static LevelMetaInformation _LastLevel;

	/// <summary>
	/// Set when the random item is chosen, cleared when a level is picked by hand.
	/// </summary>
	public static bool IsUsingRandomLevelSelection { get; set; }

	/// <summary>
	/// A level of the current match type that this platform and game version have, other than the
	/// one picked last when there is another.
	/// </summary>
	public static LevelMetaInformation GetNextRandomLevel()
	{
		List<LevelMetaInformation> levels = SingletonBase<LevelManager>.Instance.LevelInformation.Where(IsPlayable).ToList();

		if (levels.Count > 1)
		{
			levels.Remove(_LastLevel);
		}

		_LastLevel = levels[Random.Range(0, levels.Count)];
		return _LastLevel;
	}

	private static bool IsPlayable(LevelMetaInformation level)
	{
		return level.IsIncludedInPlatform() &&
			((level.MatchType & MatchOptions.CurrentMatchType) == MatchOptions.CurrentMatchType) &&
			DemoManager.IsItemAllowedInCurrentGameType(level.AllowedGameVersions);
	}
}
