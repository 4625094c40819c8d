using UnityEngine;
using Rotorz.Tile;

/// <summary>
/// Resolution changer.
/// Utility class to change the resolution of the application
/// </summary>
public static class ResolutionChanger {
	
	/// <summary>
	/// Changes the resolution.
	/// </summary>
	/// <param name='targetResolution'>
	/// Target resolution.
	/// </param>
	public static void ChangeResolution (TargetResolution targetResolution)
	{
		// A null target leaves the resolution unchanged; the current fullscreen mode is kept.
		if (targetResolution != null)
		{
			Screen.SetResolution(targetResolution.width, targetResolution.height, Screen.fullScreen);
		}
	}
	
	public static void SetToFullScreen (bool isFullscreen)
	{
		Screen.fullScreen = isFullscreen;
	}
}
