// Stand-in for InControl's XInputDevice: a gamepad that can vibrate; it keeps the motor speeds it was given.
namespace InControl
{
	public class XInputDevice : InputDevice
	{
		public XInputDevice(string meta, bool hasStartButton = true)
			: base(meta, hasStartButton)
		{
		}

		public float LeftMotor { get; private set; }

		public float RightMotor { get; private set; }

		public void Vibrate(float intensity)
		{
			Vibrate(intensity, intensity);
		}

		public void Vibrate(float leftMotor, float rightMotor)
		{
			LeftMotor = leftMotor;
			RightMotor = rightMotor;
		}
	}
}
