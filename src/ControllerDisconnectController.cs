using UnityEngine;
using System.Linq;

/// <summary>
/// Shows the disconnect overlay while a gamepad that a joined player was using is unplugged, and
/// hides it when the gamepad is back. OnToggleOverlay tells PlatformOverlayController, which locks
/// the players and menus meanwhile.
/// </summary>
public class ControllerDisconnectController : MonoBehaviour
{
    [SerializeField]
    private GameObject _DisconnectOverlay;

    public event System.Action<bool> OnToggleOverlay;

    private bool _IsOverlayShowing;

    private void Start()
    {
        SetOverlayObjectState(false);
    }

    private void Update()
    {
        // PlayerControlManager raises the flag on every detach; it is cleared here once no joined
        // gamepad is missing.
        if (!PlayerControlManager.DeviceHasBeenDetached)
        {
            return;
        }

        bool isPlayingDeviceMissing = PlayerControlManager.ActivePlayerControls
            .OfType<GamepadControl>()
            .Any(control => !PlayerControlManager.IsInCurrentDevices(control.Device));

        if (isPlayingDeviceMissing != _IsOverlayShowing)
        {
            SetOverlayState(isPlayingDeviceMissing);
        }

        if (!isPlayingDeviceMissing)
        {
            PlayerControlManager.DeviceHasBeenDetached = false;
        }
    }

    private void SetOverlayState(bool isShowing)
    {
        _IsOverlayShowing = isShowing;
        SetOverlayObjectState(isShowing);

        if (OnToggleOverlay != null)
        {
            OnToggleOverlay(isShowing);
        }
    }

    private void SetOverlayObjectState(bool isShowing)
    {
        if (_DisconnectOverlay != null)
        {
            _DisconnectOverlay.SetActive(isShowing);
        }
    }
}
