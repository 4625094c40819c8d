using UnityEngine;

/// <summary>
/// What the level select knows of a versus level before it is loaded: its title, the scene that
/// holds it, its world, the match types it can be played in, and the game versions and platforms
/// that have it.
/// </summary>
[System.Serializable]
public class LevelMetaInformation
{
	/// <summary>
	/// Shown (localized through "Level_VS_" and the title without spaces) in the level list.
	/// </summary>
	[SerializeField]
	private string _Title;

	/// <summary>
	/// The scene that LevelLoader adds to MainScene.
	/// </summary>
	[SerializeField]
	private string _SceneName;

	/// <summary>
	/// One-based, as WorldType.WorldCategories counts the worlds.
	/// </summary>
	[SerializeField]
	private int _WorldCategory = 1;

	[SerializeField, EnumFlags]
	private MatchType _MatchType;

	[SerializeField, EnumFlags]
	private VersionType _AllowedGameVersions = VersionType.Full;

	[SerializeField, EnumFlags]
	private CustomRuntimePlatforms _Platforms = CustomRuntimePlatforms.Standalone;

	public string Title
	{
		get { return _Title; }
	}

	public string SceneName
	{
		get { return _SceneName; }
	}

	public int WorldCategory
	{
		get { return _WorldCategory; }
	}

	/// <summary>
	/// Every match type the level can be played in.
	/// </summary>
	public MatchType MatchType
	{
		get { return _MatchType; }
	}

	public VersionType AllowedGameVersions
	{
		get { return _AllowedGameVersions; }
	}

	public bool IsIncludedInPlatform()
	{
		return PlatformController.IsItemOnPlatform(_Platforms);
	}
}
