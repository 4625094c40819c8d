/*
 * Re-raises the Steam overlay's active flag as a bool; if no Steam interface exists at
 * construction, the event never fires.
 */
using UnityEngine;
using ManagedSteam.CallbackStructures;

public class SteamOverlay : IPlatformOverlay
{
    public event System.Action<bool> OverlayToggled;
	
	public SteamOverlay ()
	{
		if (Steamworks.SteamInterface != null) {
			Steamworks.SteamInterface.Friends.GameOverlayActivated += OverlayToggle;
		}
	}
	
	private void OverlayToggle (GameOverlayActivated value)
	{
		if (OverlayToggled != null) {
			OverlayToggled(value.Active);
		}
	}
}
