using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does Unity's part. It loads the loading scene (whose LoadingScreen asks for MainScene), then runs
/// frames as the script says. Script lines: "N KEY ..." holds the named KeyCodes (Mouse0 is the left mouse button)
/// and gamepad controls ("pad1.Action1", "pad1.LeftStickX=-1") for N frames, "N" holds nothing for N frames,
/// "attach pad1" and "detach pad1" plug a gamepad in and out (the same pad when it comes back), "mouse X Y" moves the mouse, "overlay on|off" opens
/// and closes the Steam overlay, "show" prints the current screen and every visible label, "quit" ends the run.
/// </summary>
public static class Program
{
	private static string _LastScreen;
	private static readonly Dictionary<string, InControl.InputDevice> _Pads = new Dictionary<string, InControl.InputDevice>();

	public static int Main(string[] args)
	{
		TextReader script = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		Engine.RegisterScene("LoadingScene", () => new GameObject("LoadingScreen").AddComponent<LoadingScreen>());
		Engine.RegisterScene("MainScene", MainScene.Build);
		Levels.Register();
		Engine.FrameEnded += ReportScreenChange;
		Engine.LoadScene("LoadingScene", false);

		string line;
		while ((line = script.ReadLine()) != null && !Engine.QuitRequested)
		{
			var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			if (words[0] == "quit") break;
			if (words[0] == "show") { Show(); continue; }
			if (words[0] == "attach") { if (!_Pads.ContainsKey(words[1])) _Pads[words[1]] = new InControl.XInputDevice(words[1]); InControl.InputManager.AttachDevice(_Pads[words[1]]); continue; }
			if (words[0] == "detach") { InControl.InputManager.DetachDevice(_Pads[words[1]]); continue; }
			if (words[0] == "mouse") { Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0); continue; }
			if (words[0] == "overlay") { Steamworks.SteamInterface.Friends.RaiseGameOverlayActivated(words[1] == "on"); continue; }
			if (!int.TryParse(words[0], out int frames))
			{
				Console.WriteLine("Unknown script line: " + line);
				return 2;
			}
			var keys = words.Skip(1).Where(w => !w.Contains('.')).Select(w => (KeyCode)Enum.Parse(typeof(KeyCode), w, true)).ToList();
			HoldPadControls(words.Skip(1).Where(w => w.Contains('.')));
			for (int i = 0; i < frames; i++)
			{
				Input.SetHeld(keys);
				Engine.RunFrame();
			}
		}
		return 0;
	}

	/// <summary>Every control of every attached pad is let go, then the named ones are held (1, or the value given).</summary>
	private static void HoldPadControls(IEnumerable<string> tokens)
	{
		foreach (var pad in _Pads.Values)
			foreach (InControl.InputControlType type in Enum.GetValues(typeof(InControl.InputControlType)))
				pad.Set(type, 0f);
		foreach (var token in tokens)
		{
			var parts = token.Split('.', '=');
			float value = parts.Length > 2 ? float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture) : 1f;
			_Pads[parts[0]].Set((InControl.InputControlType)Enum.Parse(typeof(InControl.InputControlType), parts[1]), value);
		}
	}

	private static void ReportScreenChange()
	{
		var manager = UnityEngine.Object.FindObjectOfType<ScreenManager>();
		string current = manager != null ? manager.GetCurrentStateName() : null;
		if (current != null && current != _LastScreen) Console.WriteLine("screen: " + current);
		_LastScreen = current;
	}

	/// <summary>The current screen, then the text of every visible label in scene order (and the colour's name of a sprite in a player's colour); a toggle's label shows its value, and a highlighted menu item's label (and a highlighted leaderboard row's) is marked with *. Then each active player's number and position (x y).</summary>
	private static void Show()
	{
		Console.WriteLine("show: " + (_LastScreen ?? "(none)"));
		foreach (var shown in UnityEngine.Object.FindObjectsOfType<UIWidget>())
		{
			if (shown.GetComponentsInParent<UIPanel>().Any(panel => panel.alpha == 0f) || shown.GetComponentsInParent<UIWidget>().Any(widget => widget.alpha == 0f) || shown.transform.lossyScale.x == 0f) continue;
			// A sprite in a player's colour (a slot's swatch) shows the colour's name.
			var label = shown as UILabel;
			if (label == null) { if (VersusMenus.ColourName(shown) != null) Console.WriteLine("colour: " + VersusMenus.ColourName(shown)); continue; }
			var item = label.GetComponentInParent<MenuItemBase>();
			bool highlighted = item != null && item.IsHighlighted;
			// A leaderboard row is highlighted by its labels' colour (the local user's row).
			highlighted |= label.GetComponentInParent<LeaderboardMenuItem>() != null && label.color != Color.white;
			var toggle = label.GetComponentInParent<UIToggle>();
			Console.WriteLine("label: " + label.text + (toggle != null ? (toggle.value ? " [on]" : " [off]") : "") + (highlighted ? " *" : ""));
		}
		foreach (var player in PlayerManager.ActivePlayers)
		{
			Vector3 position = player.GetPlayerPosition();
			Console.WriteLine(FormattableString.Invariant($"player: {player.PlayerNumber} {position.x:F1} {position.y:F1}"));
		}
	}
}
