using UnityEngine;

/// <summary>
/// An input that drops the hearts of a heart drop match (the mouse, the Wii U touch screen): where
/// it points, in screen pixels, and when a touch begins and ends. PlayerControlManager.HeartDropControl
/// holds the one in use; HeartDropController reads it.
/// </summary>
public interface IHeartDropControl
{
	Vector3 GetTouchPosition();

	bool GetTouchDown();

	bool GetTouchUp();
}
