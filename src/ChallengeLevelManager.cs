using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The challenge levels: the list read from the level database (Resources
/// ChallengeMode/SerializedLevelsDB) through XmlLevelStorage, the level chosen to play and the
/// loaded level in the scene.
/// </summary>
public static class ChallengeLevelManager
{
	private const string LevelsDBResourcePath = "ChallengeMode/SerializedLevelsDB";

	private static ChallengeLevelCollection _LevelCollection;

	/// <summary>
	/// The challenge type picked in the challenge menu.
	/// </summary>
	public static ChallengeModeType CurrentChallengeType { get; set; }

	/// <summary>
	/// The stored information of the level picked to play.
	/// </summary>
	public static ChallengeLevelStoredData CurrentLevelInformation { get; set; }

	private static ChallengeLevelCollection LevelCollection
	{
		get
		{
			if (_LevelCollection == null)
			{
				_LevelCollection = LoadLevelCollection();
			}
			return _LevelCollection;
		}
	}

	/// <summary>
	/// Reads the level list through the scene's XmlLevelStorage, or a new one, giving it the
	/// database asset when it has none.
	/// </summary>
	private static ChallengeLevelCollection LoadLevelCollection()
	{
		XmlLevelStorage levelStorage = Object.FindObjectOfType(typeof(XmlLevelStorage)) as XmlLevelStorage;
		if (levelStorage == null)
		{
			levelStorage = new GameObject("XmlLevelStorage").AddComponent<XmlLevelStorage>();
		}

		if (levelStorage.serializedLevelsDB == null)
		{
			levelStorage.serializedLevelsDB = Resources.Load<TextAsset>(LevelsDBResourcePath);
		}

		return levelStorage.DeserializeXML();
	}

	/// <summary>
	/// Every level of every challenge type and group, in list order.
	/// </summary>
	public static IEnumerable<ChallengeLevelStoredData> GetAllLevels()
	{
		return LevelCollection.ChallengeTypes
			.SelectMany(challengeType => challengeType.groups)
			.SelectMany(group => group.levels)
			.ToList();
	}

	/// <summary>
	/// The system (scene) names of all levels.
	/// </summary>
	public static string[] GetAllLevelSystemNames()
	{
		return GetAllLevels().Select(level => level.systemName).ToArray();
	}

	/// <summary>
	/// The level with this id, or null.
	/// </summary>
	public static ChallengeLevelStoredData GetLevelFromID(int levelID)
	{
		return GetAllLevels().FirstOrDefault(level => level.id == levelID);
	}

	public static int GetCurrentLevelID()
	{
		return CurrentLevelInformation.id;
	}

	/// <summary>
	/// The name shown for the current level: its title, which also serves as its text key.
	/// </summary>
	public static string GetCurrentLevelNameKey()
	{
		return CurrentLevelInformation.title;
	}
}
