using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Knows the versus levels there are and the level that is loaded now.
/// </summary>
public class LevelManager : SingletonBase<LevelManager>
{
	/// <summary>
	/// Every versus level, in the order the level select lists them.
	/// </summary>
	[SerializeField]
	private List<LevelMetaInformation> _LevelInformation = new List<LevelMetaInformation>();

	public IEnumerable<LevelMetaInformation> LevelInformation
	{
		get { return _LevelInformation; }
	}

	/// <summary>
	/// The level in the scene (a challenge level too), or null before the first one loads.
	/// </summary>
	public Level CurrentLevel { get; set; }

	/// <summary>
	/// A challenge level makes itself current as it wakes, so the camera and players find it
	/// before its loading has finished.
	/// </summary>
	public void SetActiveChallengeLevel(ChallengeLevel challengeLevel)
	{
		CurrentLevel = challengeLevel;
	}
}
