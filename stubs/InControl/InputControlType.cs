// Stand-in for InControl's InputControlType: the names of a device's buttons and axes.
namespace InControl
{
	public enum InputControlType
	{
		Action1,
		Action2,
		Action3,
		Action4,
		DPadUp,
		DPadDown,
		DPadLeft,
		DPadRight,
		LeftStickX,
		LeftStickY,
		RightStickX,
		LeftTrigger,
		RightTrigger,
		LeftBumper,
		RightBumper,
		Start
	}
}
