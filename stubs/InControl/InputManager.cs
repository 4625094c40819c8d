// Stand-in for InControl's InputManager: the attached devices, which only the host attaches and detaches, advanced once a frame.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace InControl
{
	public static class InputManager
	{
		private static readonly List<InputDevice> devices = new List<InputDevice>();

		public static readonly ReadOnlyCollection<InputDevice> Devices = devices.AsReadOnly();

		public static event Action<InputDevice> OnDeviceAttached;

		public static event Action<InputDevice> OnDeviceDetached;

		/// <summary>For the host: plugs a device in.</summary>
		public static void AttachDevice(InputDevice device)
		{
			devices.Add(device);
			if (OnDeviceAttached != null)
			{
				OnDeviceAttached(device);
			}
		}

		/// <summary>For the host: unplugs a device.</summary>
		public static void DetachDevice(InputDevice device)
		{
			devices.Remove(device);
			if (OnDeviceDetached != null)
			{
				OnDeviceDetached(device);
			}
		}

		/// <summary>Each control takes the value the host set for it; the value it had becomes the previous frame's.</summary>
		public static void Update()
		{
			foreach (InputDevice device in devices)
			{
				device.Advance();
			}
		}
	}
}
