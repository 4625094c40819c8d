using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does Unity's part. It loads the loading scene (whose LoadingScreen asks for MainScene), then runs
/// frames as the script says. Script lines: "N KEY ..." holds the named KeyCodes for N frames, "N" holds nothing for
/// N frames, "show" prints the current screen and every active label, "quit" ends the run.
/// </summary>
public static class Program
{
	private static string _LastScreen;

	public static int Main(string[] args)
	{
		TextReader script = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		Engine.RegisterScene("LoadingScene", () => new GameObject("LoadingScreen").AddComponent<LoadingScreen>());
		Engine.RegisterScene("MainScene", MainScene.Build);
		Engine.FrameEnded += ReportScreenChange;
		Engine.LoadScene("LoadingScene", false);

		string line;
		while ((line = script.ReadLine()) != null && !Engine.QuitRequested)
		{
			var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			if (words[0] == "quit") break;
			if (words[0] == "show") { Show(); continue; }
			if (!int.TryParse(words[0], out int frames))
			{
				Console.WriteLine("Unknown script line: " + line);
				return 2;
			}
			var keys = words.Skip(1).Select(w => (KeyCode)Enum.Parse(typeof(KeyCode), w, true)).ToList();
			for (int i = 0; i < frames; i++)
			{
				Input.SetHeld(keys);
				Engine.RunFrame();
			}
		}
		return 0;
	}

	private static void ReportScreenChange()
	{
		var manager = UnityEngine.Object.FindObjectOfType<ScreenManager>();
		string current = manager != null ? manager.GetCurrentStateName() : null;
		if (current != null && current != _LastScreen) Console.WriteLine("screen: " + current);
		_LastScreen = current;
	}

	/// <summary>The current screen, then the text of every visible label in scene order; a toggle's label shows its value, and a highlighted menu item's label is marked with *.</summary>
	private static void Show()
	{
		Console.WriteLine("show: " + (_LastScreen ?? "(none)"));
		foreach (var label in UnityEngine.Object.FindObjectsOfType<UILabel>())
		{
			if (label.GetComponentsInParent<UIPanel>().Any(panel => panel.alpha == 0f)) continue;
			var item = label.GetComponentInParent<MenuItemBase>();
			bool highlighted = item != null && item.IsHighlighted;
			var toggle = label.GetComponentInParent<UIToggle>();
			Console.WriteLine("label: " + label.text + (toggle != null ? (toggle.value ? " [on]" : " [off]") : "") + (highlighted ? " *" : ""));
		}
	}
}
