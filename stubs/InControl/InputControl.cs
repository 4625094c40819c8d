// Stand-in for InControl's InputControl: one button or axis, with this frame's and the previous frame's value.
namespace InControl
{
	public class InputControl
	{
		private float nextValue;
		private float previousValue;

		public InputControl(InputControlType target)
		{
			Target = target;
		}

		public InputControlType Target { get; private set; }

		/// <summary>This frame's value: 0 or 1 for a button, -1 to 1 for a stick axis, 0 to 1 for a trigger.</summary>
		public float Value { get; private set; }

		public bool IsPressed
		{
			get { return Value != 0f; }
		}

		public bool WasPressed
		{
			get { return Value != 0f && previousValue == 0f; }
		}

		public bool WasReleased
		{
			get { return Value == 0f && previousValue != 0f; }
		}

		/// <summary>The host sets the value that the control takes at the next InputManager.Update; it stays until set again.</summary>
		public void SetNextValue(float value)
		{
			nextValue = value;
		}

		/// <summary>Called by InputManager.Update once a frame.</summary>
		internal void Advance()
		{
			previousValue = Value;
			Value = nextValue;
		}

		public static implicit operator float(InputControl control)
		{
			return control.Value;
		}
	}
}
