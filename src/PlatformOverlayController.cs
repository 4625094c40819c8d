using UnityEngine;
/// <summary>
/// Centralized concept to tell other classes that an overlay is turned on.
/// </summary>
public class PlatformOverlayController : MonoBehaviour {
	
	[SerializeField]
	private PS4Overlay _PS4Overlay;
	
	private IPlatformOverlay currentPlatformOverlay;
	
	private static event System.Action<bool> OverlayToggled;
    
    private ControllerDisconnectController _ControllerDisconnect;
	
	public static bool IsOverlayOn { get; private set; }

	void Start ()
	{
		currentPlatformOverlay =
#if PS3_BUILD
			null;
#elif PS4_BUILD
			_PS4Overlay;
#elif WIIU_BUILD
			_WiiUOverlay;
#else
			new SteamOverlay();
#endif
		if (currentPlatformOverlay != null) {
			currentPlatformOverlay.OverlayToggled += PlatformOverlayToggled;
		}
        HookupControllerConnectEvents();
	}
	
	private void HookupControllerConnectEvents ()
	{
		_ControllerDisconnect = GetComponent<ControllerDisconnectController>();
		if (_ControllerDisconnect != null) {
			_ControllerDisconnect.OnToggleOverlay += OnToggleOverlayChanged;
		}
	}
	
	private void OnToggleOverlayChanged (bool toggleOverlay)
	{
		PlatformOverlayToggled(toggleOverlay);
	}
	
	public static void RegisterOverlayEvent (System.Action<bool> overlayDelegate)
	{
		OverlayToggled += overlayDelegate;
	}
	
	public static void UnregisterOverlayEvent(System.Action<bool> overlayDelegate)
	{
		OverlayToggled -= overlayDelegate;
	}
	
	/// <summary>
	/// Sets the state of the platform overlay
	/// This is primarily triggered by having focus lost or gained on the game
	/// </summary>
	/// <param name='isToggled'>
	/// Is toggled.
	/// </param>
	public void PlatformOverlayToggled (bool isToggled)
	{
		PlayerManager.SetActivePlayerLockStatus(isToggled);
		IsOverlayOn = isToggled;
		if (OverlayToggled != null) {
			OverlayToggled(isToggled);
		}
	}
	
    
}
