using UnityEngine;

/// <summary>
/// WiiUGamepadHeartDropControl
/// 
/// In this case the player needs to touch the wii u screen in order to drop that
/// particle.
/// </summary>
public partial class WiiUGamepadHeartDropControl : IHeartDropControl
{
    /// <summary>
    /// The other members of this class are defined in another file of the partial class.
    /// </summary>
    public WiiUGamepadHeartDropControl() {}
}
