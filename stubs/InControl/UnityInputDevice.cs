// Stand-in for InControl's UnityInputDevice: a gamepad read through Unity's input, set by the host like any other device.
namespace InControl
{
	public class UnityInputDevice : InputDevice
	{
		public UnityInputDevice(string meta, bool hasStartButton = true)
			: base(meta, hasStartButton)
		{
		}
	}
}
