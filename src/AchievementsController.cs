using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stats and achievements, kept in the save instead of on a platform service. Stat values are
/// counted in memory; SaveStatAchievement and SetStat put a value into the save data, and
/// StoreStats writes the save to disk.
/// </summary>
public static class AchievementsController
{
	private static Dictionary<StatName, int> _Stats = new Dictionary<StatName, int>();

	/// <summary>
	/// Starts the in-memory stats from the values in the loaded save.
	/// </summary>
	public static void Initialize()
	{
		_Stats = new Dictionary<StatName, int>(UserSaving.GameSaveData.Stats);
	}

	/// <summary>
	/// Unlocks the achievement; unlocking it again changes nothing.
	/// </summary>
	public static void SetAchievement(AchievementName achievement)
	{
		List<AchievementName> achievements = UserSaving.GameSaveData.Achievements;
		if (!achievements.Contains(achievement))
		{
			Debug.Log("Achievement unlocked: " + achievement);
			achievements.Add(achievement);
		}
	}

	/// <summary>
	/// Adds one to the stat in memory; SaveStatAchievement puts it into the save.
	/// </summary>
	public static void IncrementStatAchievement(StatName stat)
	{
		_Stats[stat] = GetStat(stat) + 1;
	}

	/// <summary>
	/// Puts the stat's current value into the save data.
	/// </summary>
	public static void SaveStatAchievement(StatName stat)
	{
		UserSaving.GameSaveData.Stats[stat] = GetStat(stat);
	}

	/// <summary>
	/// Sets the stat to the value, in memory and in the save data.
	/// </summary>
	public static void SetStat(StatName stat, int value)
	{
		_Stats[stat] = value;
		SaveStatAchievement(stat);
	}

	/// <summary>
	/// Writes the saved stats and achievements to disk.
	/// </summary>
	public static void StoreStats()
	{
		UserSaving.Save();
	}

	private static int GetStat(StatName stat)
	{
		int value;
		_Stats.TryGetValue(stat, out value);
		return value;
	}
}
