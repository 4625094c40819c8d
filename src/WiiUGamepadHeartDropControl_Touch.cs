using UnityEngine;

/// <summary>
/// WiiUGamepadHeartDropControl, touch part: the same three inputs as MouseHeartDropControl, read
/// from the Wii U gamepad's touch screen instead of the mouse.
/// </summary>
public partial class WiiUGamepadHeartDropControl
{
    #region IHeartDropControl Interface

    /// <summary>
    /// The touched point, in pixels of the gamepad's screen.
    /// </summary>
    public Vector3 GetTouchPosition()
    {
        return WiiU.GamepadTouch.Position;
    }

    public bool GetTouchDown()
    {
        return WiiU.GamepadTouch.Began;
    }

    public bool GetTouchUp()
    {
        return WiiU.GamepadTouch.Ended;
    }

    #endregion
}
