// Stand-in for the Wii U gamepad's touch screen: the touch of the current frame, held as values; nothing touches it on this build.
using UnityEngine;

namespace WiiU
{
	public static class GamepadTouch
	{
		/// <summary>Where the screen is touched, in pixels of the gamepad's screen.</summary>
		public static Vector2 Position { get; set; }

		/// <summary>True on the frame a touch starts.</summary>
		public static bool Began { get; set; }

		/// <summary>True on the frame a touch is lifted.</summary>
		public static bool Ended { get; set; }
	}
}
