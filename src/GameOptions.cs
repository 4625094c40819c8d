using UnityEngine;

/// <summary>
/// The player's options. Initialize reads them from the save; each change is written back into
/// the save data, so the next UserSaving.Save keeps it for the next start.
/// </summary>
public static class GameOptions
{
	private static bool _AllowPause = true;
	private static bool _AllowSlowMo = true;
	private static bool _AllowCameraShake = true;
	private static bool _AllowScreenEffects = true;
	private static bool _IsFullScreen = true;
	private static bool _EnableXInput = true;
	private static bool _AllowGhosts = true;
	private static float _GhostAlpha = 0.5f;
	private static GUILayoutType _InGameGUILayout;
	private static float _MusicVolume = 1f;
	private static float _SFXVolume = 1f;

	/// <summary>
	/// Takes the options from the loaded save and applies the ones the engine holds (full screen,
	/// volumes).
	/// </summary>
	public static void Initialize()
	{
		SaveData saveData = UserSaving.GameSaveData;

		_AllowPause = saveData.AllowPause;
		_AllowSlowMo = saveData.AllowSlowMo;
		_AllowCameraShake = saveData.AllowCameraShake;
		_AllowScreenEffects = saveData.AllowScreenEffects;
		_IsFullScreen = saveData.IsFullScreen;
		_EnableXInput = saveData.EnableXInput;
		_AllowGhosts = saveData.AllowGhosts;
		_GhostAlpha = saveData.GhostAlpha;
		_InGameGUILayout = (GUILayoutType)saveData.InGameGUILayout;
		_MusicVolume = saveData.MusicVolume;
		_SFXVolume = saveData.SFXVolume;

		Screen.fullScreen = _IsFullScreen;
		Audio.ChangeAmbientGameVolume(_MusicVolume);
		Audio.ChangeAmbientSceneVolume(_SFXVolume);
	}

	public static bool AllowPause
	{
		get { return _AllowPause; }
		set
		{
			_AllowPause = value;
			UserSaving.GameSaveData.AllowPause = value;
		}
	}

	public static bool AllowSlowMo
	{
		get { return _AllowSlowMo; }
		set
		{
			_AllowSlowMo = value;
			UserSaving.GameSaveData.AllowSlowMo = value;
		}
	}

	public static bool AllowCameraShake
	{
		get { return _AllowCameraShake; }
		set
		{
			_AllowCameraShake = value;
			UserSaving.GameSaveData.AllowCameraShake = value;
		}
	}

	public static bool AllowScreenEffects
	{
		get { return _AllowScreenEffects; }
		set
		{
			_AllowScreenEffects = value;
			UserSaving.GameSaveData.AllowScreenEffects = value;
		}
	}

	/// <summary>
	/// Setting it also switches the screen mode.
	/// </summary>
	public static bool IsFullScreen
	{
		get { return _IsFullScreen; }
		set
		{
			_IsFullScreen = value;
			UserSaving.GameSaveData.IsFullScreen = value;
			Screen.fullScreen = value;
		}
	}

	/// <summary>
	/// Read by the input setup; OptionsScreen sets the input manager up again after a change.
	/// </summary>
	public static bool EnableXInput
	{
		get { return _EnableXInput; }
		set
		{
			_EnableXInput = value;
			UserSaving.GameSaveData.EnableXInput = value;
		}
	}

	/// <summary>
	/// Whether challenge mode shows ghost replays.
	/// </summary>
	public static bool AllowGhosts
	{
		get { return _AllowGhosts; }
		set
		{
			_AllowGhosts = value;
			UserSaving.GameSaveData.AllowGhosts = value;
		}
	}

	/// <summary>
	/// Opacity of the ghost replays, 0 to 1.
	/// </summary>
	public static float GhostAlpha
	{
		get { return _GhostAlpha; }
		set
		{
			_GhostAlpha = value;
			UserSaving.GameSaveData.GhostAlpha = value;
		}
	}

	public static GUILayoutType InGameGUILayout
	{
		get { return _InGameGUILayout; }
		set
		{
			_InGameGUILayout = value;
			UserSaving.GameSaveData.InGameGUILayout = (int)value;
		}
	}

	/// <summary>
	/// Music volume, 0 to 1; a change is passed on to the playing music.
	/// </summary>
	public static float MusicVolume
	{
		get { return _MusicVolume; }
		set
		{
			_MusicVolume = value;
			UserSaving.GameSaveData.MusicVolume = value;
			Audio.ChangeAmbientGameVolume(value);
		}
	}

	/// <summary>
	/// Sound effect volume, 0 to 1; SFXManager scales each effect by it.
	/// </summary>
	public static float SFXVolume
	{
		get { return _SFXVolume; }
		set
		{
			_SFXVolume = value;
			UserSaving.GameSaveData.SFXVolume = value;
			Audio.ChangeAmbientSceneVolume(value);
		}
	}
}
