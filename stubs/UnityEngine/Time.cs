// Stand-in for the Unity engine's Time and Input: deterministic frames of 1/60 s, and the keys and mouse that the host holds for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public const float FrameLength = 1f / 60f;
		private static float _DeltaTime;

		internal static bool InFixedStep;
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get { return InFixedStep ? fixedDeltaTime : _DeltaTime; } }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Unity smooths this over recent frames; here it is the plain scaled frame length.
		/// </summary>
		public static float smoothDeltaTime { get { return _DeltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime { get; internal set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; internal set; }

		internal static void BeginFrame()
		{
			unscaledDeltaTime = FrameLength;
			_DeltaTime = FrameLength * timeScale;
			time += _DeltaTime;
			unscaledTime += FrameLength;
			realtimeSinceStartup += FrameLength;
		}
	}

	/// <summary>The host sets what is held for the coming frame; Down and Up compare it with the frame before.</summary>
	public static class Input
	{
		private static HashSet<KeyCode> _Held = new HashSet<KeyCode>();
		private static HashSet<KeyCode> _Previous = new HashSet<KeyCode>();
		private static HashSet<KeyCode> _Next = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; set; }

		/// <summary>Host side: the keys (and mouse buttons, as Mouse0..) held during the next frame.</summary>
		public static void SetHeld(IEnumerable<KeyCode> keys) { _Next = new HashSet<KeyCode>(keys); }

		internal static void BeginFrame()
		{
			_Previous = _Held;
			_Held = _Next;
		}

		public static bool GetKey(KeyCode key) { return _Held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return _Held.Contains(key) && !_Previous.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !_Held.Contains(key) && _Previous.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		/// <summary>Unity's default axes from the keys: Horizontal (A/D, arrows) and Vertical (S/W, arrows); no smoothing.</summary>
		public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }

		public static float GetAxisRaw(string axisName)
		{
			switch (axisName)
			{
				case "Horizontal": return Axis(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow);
				case "Vertical": return Axis(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);
				// An unknown axis name gives 0 here, whereas Unity throws an ArgumentException.
				default: return 0f;
			}
		}

		private static float Axis(KeyCode pos0, KeyCode pos1, KeyCode neg0, KeyCode neg1)
		{
			float v = 0f;
			if (GetKey(pos0) || GetKey(pos1)) v += 1f;
			if (GetKey(neg0) || GetKey(neg1)) v -= 1f;
			return v;
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		Mouse0 = 323, Mouse1, Mouse2,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11,
		JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17,
		JoystickButton18, JoystickButton19,
		Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5, Joystick1Button6, Joystick1Button7,
		Joystick2Button0 = 370, Joystick2Button1, Joystick2Button2, Joystick2Button3, Joystick2Button4, Joystick2Button5, Joystick2Button6, Joystick2Button7,
		Joystick3Button0 = 390, Joystick3Button1, Joystick3Button2, Joystick3Button3, Joystick3Button4, Joystick3Button5, Joystick3Button6, Joystick3Button7,
		Joystick4Button0 = 410, Joystick4Button1, Joystick4Button2, Joystick4Button3, Joystick4Button4, Joystick4Button5, Joystick4Button6, Joystick4Button7
	}
}
