using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sound output. Nothing is heard in this build, but what would be playing is kept: each effect
/// counts as playing for its clip's length after PlayFX, and the ambient volumes are held.
/// </summary>
public static class Audio
{
	/// <summary>
	/// Real time at which each started effect stops.
	/// </summary>
	private static Dictionary<AudioClip, float> _SFXEndTimes = new Dictionary<AudioClip, float>();

	private static float _AmbientSceneVolume = 1f;
	private static float _AmbientGameVolume = 1f;

	/// <summary>
	/// Starts the clip as a one-shot effect from the source object at the given volume.
	/// </summary>
	public static void PlayFX(AudioClip clip, GameObject source, float volume)
	{
		_SFXEndTimes[clip] = Time.realtimeSinceStartup + clip.length;
	}

	/// <summary>
	/// True while an effect started with this clip has not yet reached its end.
	/// </summary>
	public static bool IsSFXPlaying(AudioClip clip)
	{
		float endTime;
		return _SFXEndTimes.TryGetValue(clip, out endTime) && Time.realtimeSinceStartup < endTime;
	}

	/// <summary>
	/// Volume of the level's ambient sounds.
	/// </summary>
	public static void ChangeAmbientSceneVolume(float volume)
	{
		_AmbientSceneVolume = volume;
	}

	/// <summary>
	/// Volume of the game's music.
	/// </summary>
	public static void ChangeAmbientGameVolume(float volume)
	{
		_AmbientGameVolume = volume;
	}
}
