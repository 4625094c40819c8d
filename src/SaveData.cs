using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Everything the game keeps between runs: challenge best times and the level versions they were
/// set against, the options, and the stats and achievements. UserSaving writes it as XML; the
/// dictionaries are written through the entry arrays below.
/// </summary>
public class SaveData
{
	/// <summary>
	/// Best time per challenge level id, in milliseconds; -1000 is the cleared marker (-1 second).
	/// </summary>
	[XmlIgnore]
	public Dictionary<int, int> HighScores = new Dictionary<int, int>();

	/// <summary>
	/// Level version each best time was set against, per level id. ChallengeScoreController
	/// writes into this dictionary directly.
	/// </summary>
	[XmlIgnore]
	public Dictionary<int, int> LevelVersions = new Dictionary<int, int>();

	// Options (GameOptions reads these in Initialize and writes them back when they change).
	public bool AllowPause = true;
	public bool AllowSlowMo = true;
	public bool AllowCameraShake = true;
	public bool AllowScreenEffects = true;
	public bool IsFullScreen = true;
	public bool EnableXInput = true;
	public bool AllowGhosts = true;
	public float GhostAlpha = 0.5f;
	public int InGameGUILayout = 0;
	public float MusicVolume = 1f;
	public float SFXVolume = 1f;

	/// <summary>
	/// Stat values by stat, as last saved by AchievementsController.
	/// </summary>
	[XmlIgnore]
	public Dictionary<StatName, int> Stats = new Dictionary<StatName, int>();

	/// <summary>
	/// Unlocked achievements.
	/// </summary>
	public List<AchievementName> Achievements = new List<AchievementName>();

	/// <summary>
	/// The best times in seconds, e.g. 12500 stored gives 12.5.
	/// </summary>
	public Dictionary<int, float> GetHighScoreFloats()
	{
		Dictionary<int, float> highScores = new Dictionary<int, float>();
		foreach (var levelScore in HighScores)
		{
			highScores[levelScore.Key] = levelScore.Value / 1000f;
		}
		return highScores;
	}

	/// <summary>
	/// Replaces the best times with the given ones in seconds, stored as whole milliseconds
	/// (rounded), e.g. 12.5 becomes 12500.
	/// </summary>
	public void SetHighScoresFromFloats(Dictionary<int, float> highScoresInSeconds)
	{
		HighScores.Clear();
		foreach (var levelScore in highScoresInSeconds)
		{
			HighScores[levelScore.Key] = (int)System.Math.Round(levelScore.Value * 1000.0);
		}
	}

	#region Serialized forms of the dictionaries

	[XmlArray("HighScores"), XmlArrayItem("Level")]
	public IntEntry[] HighScoreEntries
	{
		get { return IntEntry.FromDictionary(HighScores); }
		set { HighScores = IntEntry.ToDictionary(value); }
	}

	[XmlArray("LevelVersions"), XmlArrayItem("Level")]
	public IntEntry[] LevelVersionEntries
	{
		get { return IntEntry.FromDictionary(LevelVersions); }
		set { LevelVersions = IntEntry.ToDictionary(value); }
	}

	[XmlArray("Stats"), XmlArrayItem("Stat")]
	public StatEntry[] StatEntries
	{
		get
		{
			List<StatEntry> entries = new List<StatEntry>();
			foreach (var stat in Stats)
			{
				entries.Add(new StatEntry { Name = stat.Key, Value = stat.Value });
			}
			return entries.ToArray();
		}
		set
		{
			Stats = new Dictionary<StatName, int>();
			if (value != null)
			{
				foreach (StatEntry entry in value)
				{
					Stats[entry.Name] = entry.Value;
				}
			}
		}
	}

	#endregion
}

/// <summary>
/// One key and value of an int dictionary in the save file.
/// </summary>
public class IntEntry
{
	[XmlAttribute("id")]
	public int Key;

	[XmlAttribute("value")]
	public int Value;

	public static IntEntry[] FromDictionary(Dictionary<int, int> dictionary)
	{
		List<IntEntry> entries = new List<IntEntry>();
		foreach (var pair in dictionary)
		{
			entries.Add(new IntEntry { Key = pair.Key, Value = pair.Value });
		}
		return entries.ToArray();
	}

	public static Dictionary<int, int> ToDictionary(IntEntry[] entries)
	{
		Dictionary<int, int> dictionary = new Dictionary<int, int>();
		if (entries != null)
		{
			foreach (IntEntry entry in entries)
			{
				dictionary[entry.Key] = entry.Value;
			}
		}
		return dictionary;
	}
}

/// <summary>
/// One stat value in the save file.
/// </summary>
public class StatEntry
{
	[XmlAttribute("name")]
	public StatName Name;

	[XmlAttribute("value")]
	public int Value;
}
