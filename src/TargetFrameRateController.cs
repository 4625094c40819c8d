using UnityEngine;

/// <summary>
/// Switches vertical sync for play (the platform's sync) and back for the menus.
/// </summary>
public static class TargetFrameRateController
{
	private const int PlatformVSyncCount = 1;
	private const int DefaultVSyncCount = 0;

	public static void SetToPlatformVSync()
	{
		QualitySettings.vSyncCount = PlatformVSyncCount;
	}

	public static void ResetVSyncCount()
	{
		QualitySettings.vSyncCount = DefaultVSyncCount;
	}
}
