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

	/// <summary>
	/// The loaded challenge level in the scene, or null.
	/// </summary>
	public static ChallengeLevel CurrentLevel { get; private set; }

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

	/// <summary>
	/// The levels of one challenge type (the type whose id is the ChallengeModeType's value), from
	/// the groups enabled in the game, in their list order.
	/// </summary>
	public static List<ChallengeLevelStoredData> GetLevels(ChallengeModeType challengeType)
	{
		return LevelCollection.ChallengeTypes
			.Where(type => type.id == (int)challengeType)
			.SelectMany(type => type.groups)
			.Where(group => group.enabledInGame)
			.SelectMany(group => group.levels)
			.OrderBy(level => level.order)
			.ToList();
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

	/// <summary>
	/// Records the level that has just been loaded into the scene.
	/// </summary>
	public static void SetCurrentLevel(ChallengeLevel level)
	{
		CurrentLevel = level;
	}

	/// <summary>
	/// Destroys the loaded level's object (at the end of the frame), if there is one.
	/// </summary>
	public static void DestroyCurrentLevel()
	{
		if (CurrentLevel != null)
		{
			Object.Destroy(CurrentLevel.gameObject);
			CurrentLevel = null;
		}
	}
}
