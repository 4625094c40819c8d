using UnityEngine;

/// <summary>
/// Input for the UFO player: a stick to steer, a held boost and a force push.
/// </summary>
public interface IUFOControl
{
    bool CheckForcePush();

    bool CheckBoost();

    Vector2 GetJoystickVector();
}
