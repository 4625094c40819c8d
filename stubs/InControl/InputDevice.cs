// Stand-in for InControl's InputDevice: a gamepad whose buttons and axes the host sets for each frame.
using System;

namespace InControl
{
	public class InputDevice
	{
		/// <summary>Indexed by InputControlType; the Start entry is null on a device without a Start button.</summary>
		private readonly InputControl[] controls;

		public InputDevice(string meta, bool hasStartButton = true)
		{
			Meta = meta;
			controls = new InputControl[Enum.GetValues(typeof(InputControlType)).Length];
			foreach (InputControlType type in Enum.GetValues(typeof(InputControlType)))
			{
				if (type != InputControlType.Start || hasStartButton)
				{
					controls[(int)type] = new InputControl(type);
				}
			}
			LeftStick = new TwoAxisInputControl(LeftStickX, LeftStickY);
		}

		/// <summary>The device's name.</summary>
		public string Meta { get; private set; }

		public InputControl[] Controls
		{
			get { return controls; }
		}

		public InputControl GetControl(InputControlType type)
		{
			return controls[(int)type];
		}

		/// <summary>For the host: the value the control takes at the next InputManager.Update (1 pressed, 0 released, or an axis value).</summary>
		public void Set(InputControlType type, float value)
		{
			controls[(int)type].SetNextValue(value);
		}

		public InputControl Action1 { get { return GetControl(InputControlType.Action1); } }
		public InputControl Action2 { get { return GetControl(InputControlType.Action2); } }
		public InputControl Action3 { get { return GetControl(InputControlType.Action3); } }
		public InputControl Action4 { get { return GetControl(InputControlType.Action4); } }
		public InputControl DPadUp { get { return GetControl(InputControlType.DPadUp); } }
		public InputControl DPadDown { get { return GetControl(InputControlType.DPadDown); } }
		public InputControl DPadLeft { get { return GetControl(InputControlType.DPadLeft); } }
		public InputControl DPadRight { get { return GetControl(InputControlType.DPadRight); } }
		public InputControl LeftStickX { get { return GetControl(InputControlType.LeftStickX); } }
		public InputControl LeftStickY { get { return GetControl(InputControlType.LeftStickY); } }
		public InputControl RightStickX { get { return GetControl(InputControlType.RightStickX); } }
		public InputControl LeftTrigger { get { return GetControl(InputControlType.LeftTrigger); } }
		public InputControl RightTrigger { get { return GetControl(InputControlType.RightTrigger); } }
		public InputControl LeftBumper { get { return GetControl(InputControlType.LeftBumper); } }
		public InputControl RightBumper { get { return GetControl(InputControlType.RightBumper); } }

		public TwoAxisInputControl LeftStick { get; private set; }

		/// <summary>The D-pad as an axis: right is +1, left -1.</summary>
		public float DPadX
		{
			get { return DPadRight.Value - DPadLeft.Value; }
		}

		/// <summary>The D-pad as an axis: up is +1, down -1.</summary>
		public float DPadY
		{
			get { return DPadUp.Value - DPadDown.Value; }
		}

		/// <summary>Called by InputManager.Update once a frame.</summary>
		internal void Advance()
		{
			foreach (InputControl control in controls)
			{
				if (control != null)
				{
					control.Advance();
				}
			}
		}
	}
}
