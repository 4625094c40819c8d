using System.Collections.Generic;
using UnityEngine;
using static Scene;

/// <summary>
/// The versus menus of MainScene: mode select (a carousel of the match types, each opening its
/// options) and player select (a slot per player, each with its ready-up states and panels).
/// </summary>
public static class VersusMenus
{
	/// <summary>The rows of a match type's options: label, the MatchOptions value and the values it steps through.</summary>
	private static readonly object[] Rounds = { "Rounds", MatchOptionSelector.OptionType.Rounds, new[] { 1, 2, 3, 5 } };
	private static readonly object[] ScoreToWin = { "Score to win", MatchOptionSelector.OptionType.ScoreToWin, new[] { 5, 10, 15, 20 } };
	private static readonly object[] Lives = { "Lives", MatchOptionSelector.OptionType.Lives, new[] { 1, 3, 5, 10 } };
	private static readonly object[] TimeLimit = { "Time limit", MatchOptionSelector.OptionType.TimeLimit, new[] { -1, 60, 120, 180, 300 } };

	/// <summary>
	/// The carousel of match types, each icon opening its options beside it. The demo (kiosk) version plays only last
	/// man standing; the other icons show their lock there. Back leaves open options, then the screen for the title.
	/// </summary>
	public static ModeSelect BuildModeSelect(GameObject screens, BaseState title)
	{
		var go = Obj("ModeSelect", screens, false);
		var icons = Obj("Icons", go);
		Add<UIPanel>(icons);
		var selector = Carousel(icons, "Carousel");
		var carousel = selector.gameObject;

		MatchTypeIcon(carousel, icons, "Last man standing", MatchType.LastManStanding, VersionType.Full | VersionType.Kiosk, Rounds, Lives, TimeLimit);
		MatchTypeIcon(carousel, icons, "Score attack", MatchType.ScoreAttack, VersionType.Full, Rounds, ScoreToWin, TimeLimit);
		MatchTypeIcon(carousel, icons, "Heart throb", MatchType.HeartThrob, VersionType.Full, Rounds, ScoreToWin, TimeLimit);
		MatchTypeIcon(carousel, icons, "Heart drop", MatchType.HeartDrop, VersionType.Full, Rounds, TimeLimit);

		var modeSelect = Add<ModeSelect>(go, "_Selector", selector, "_IconsParent", icons, "listMenuItems", new MenuItemBase[0]);
		var to = Add<AnimatedChangeItemState>(Obj("BackTo" + title.GetType().Name, go), "_TargetState", title);
		Add<ScreenStateChanger>(go, "_StateChangeTrigger", StateChangeTrigger.OnBackButton, "_ToAnimatedState", to);
		return modeSelect;
	}

	private static void MatchTypeIcon(GameObject carousel, GameObject icons, string title, MatchType matchType, VersionType versions, params object[][] rows)
	{
		var icon = CarouselIcon(carousel, matchType.ToString(), title);
		var lockIcon = Add<UISprite>(Obj("Lock", icon, false));
		Add<DemoMenuItem>(icon, "_AllowedGameVersions", versions, "_LockOnStart", true, "_LockIcon", lockIcon);

		var options = Obj(matchType + "Options", icons, false);
		options.transform.localPosition = new Vector3(4f, 0f, 0f);
		var items = new List<MenuItemBase>();
		foreach (object[] row in rows)
		{
			var item = Obj(((MatchOptionSelector.OptionType)row[1]).ToString(), options);
			Add<UILabel>(Obj("Label", item)).text = (string)row[0];
			var value = Add<UILabel>(Obj("Value", item));
			Add<PaintStroke>(item, "_StrokeSprite", Add<UISprite>(Obj("Stroke", item)));
			Add<MenuItemHighlight>(item);
			items.Add(Add<MatchOptionSelector>(item, "_Option", row[1], "_Values", row[2], "_ValueLabel", value,
				"_LeftArrow", Add<UISprite>(Obj("LeftArrow", item, false)), "_RightArrow", Add<UISprite>(Obj("RightArrow", item, false))));
		}
		for (int i = 0; i < items.Count; i++)
		{
			items[i].UpItem = i > 0 ? items[i - 1] : null;
			items[i].DownItem = i < items.Count - 1 ? items[i + 1] : null;
		}
		var container = Add<CarouselOptionsContainer>(options, "_OptionItems", items.ToArray(), "_DefaultSelectedItem", items[0]);
		Add<ModeSelectTypeObject>(icon, "_MatchType", matchType, "_OptionsContainer", container);
	}

	/// <summary>
	/// A slot for each player up to PlayerManager.MaxPlayers, and the banner shown when everyone is ready. The screen
	/// itself goes back to mode select (with nobody joined) and on to level select.
	/// </summary>
	public static PlayerSelect BuildPlayerSelect(GameObject screens, BaseState modeSelect)
	{
		var go = Obj("PlayerSelect", screens, false);
		for (int i = 0; i < PlayerManager.MaxPlayers; i++) Slot(go, i);
		var ready = Obj("AllPlayersReady", go);
		var background = Add<UISprite>(Obj("Background", ready));
		var text = Add<UILabel>(Obj("Text", ready));
		text.text = "All ready";
		var allReady = Add<AllPlayersReadyObject>(ready, "_BackgroundHighlight", background, "_ReadyTextObject", text);
		return Add<PlayerSelect>(go, "_AllPlayersReadyObject", allReady, "listMenuItems", new MenuItemBase[0]);
	}

	/// <summary>
	/// One player's slot: a PlayerReadyUp over its states, each state showing its own panel; the rows of the costume
	/// panel (colour or team, head, body) and of the computer's panel dress the slot's player dummy.
	/// </summary>
	private static void Slot(GameObject parent, int index)
	{
		string player = "P" + (index + 1);
		var slot = Obj("Slot" + (index + 1), parent);
		Add<PlayerReadyUp>(slot, "_PlayerIndex", index);
		var dummy = Dummy(slot);

		GameObject panel;
		State<UnjoinedState>(slot, "Unjoined", out panel);
		Label(panel, "Label", player + " press to join");

		var joined = State<PlayerJoinedState>(slot, "Joined", out panel);
		Label(panel, "Label", player + " joined");
		Set(joined, "_Linker", Add<MenuItemLinker>(Obj("Menu", panel)), "_ControlInfo", Controls(panel, false));

		var showControls = State<PlayerShowControlState>(slot, "ShowControls", out panel);
		Set(showControls, "_ControlInfo", Controls(panel, true));

		var costume = State<PlayerCostumeState>(slot, "Costume", out panel);
		var menu = Obj("Menu", panel);
		var color = Row<PlayerSelectColor>(menu, "Color", "Colour", dummy, PlayerSettingsType.Color, 0);
		Set(color, "_ColorSprite", Add<UISprite>(Obj("Swatch", color.gameObject)));
		var team = Row<PlayerSelectTeam>(menu, "Team", "Team", dummy, PlayerSettingsType.Team, 0);
		Set(team, "_ColorSprite", Add<UISprite>(Obj("Swatch", team.gameObject)));
		var head = Row<PlayerCostumeSelector>(menu, "Head", "", dummy, PlayerSettingsType.Costume, 1);
		Set(head, "_CostumeType", CostumePartType.Head, "_CostumeLabel", head.GetComponentInChildren<UILabel>(true));
		var body = Row<PlayerCostumeSelector>(menu, "Body", "", dummy, PlayerSettingsType.Costume, 1);
		Set(body, "_CostumeType", CostumePartType.Body, "_CostumeLabel", body.GetComponentInChildren<UILabel>(true));
		Set(costume, "_ColorSelector", color, "_TeamColorSelector", team, "_Linker", Add<MenuItemLinker>(menu),
			"_DefaultMenuItem", color, "_MenuItems", new MenuItemBase[] { color, team, head, body });

		var ready = State<PlayerReadyState>(slot, "Ready", out panel);
		Set(ready, "_ReadyLabel", Label(panel, "ReadyLabel", player + " ready"));

		var ai = State<AIReadyState>(slot, "AIReady", out panel);
		Label(panel, "Label", player + " CPU");
		var aiColorObject = Obj("AIColor", panel);
		var aiColor = Add<AISelectColor>(aiColorObject, "_DummyObject", dummy, "_ItemType", PlayerSettingsType.AIColor,
			"_ColorSprite", Add<UISprite>(Obj("Swatch", aiColorObject)));
		var aiTeam = Add<AISelectTeam>(Obj("AITeam", panel), "_DummyObject", dummy, "_ItemType", PlayerSettingsType.AITeam);
		Set(ai, "_ControlInfo", Controls(panel, false), "_AIColor", aiColor, "_AITeam", aiTeam);
	}

	/// <summary>The player shown in the slot: a copy of the player that is never switched on, only coloured and dressed.</summary>
	private static Player Dummy(GameObject slot)
	{
		var go = Obj("PlayerDummy", slot, false);
		Add<PlayerColorController>(go);
		Add<PlayerCostumeController>(go);
		Add<PlayerDummy>(go);
		return Add<Player>(go);
	}

	/// <summary>A ready-up state with its panel, which is shown while the state is.</summary>
	private static T State<T>(GameObject slot, string name, out GameObject panel) where T : BaseReadyUpState
	{
		var go = Obj(name, slot);
		panel = Obj(name + "Panel", go, false);
		return Add<T>(go, "_StateObjects", new[] { panel }, "_MenuItems", new MenuItemBase[0]);
	}

	private static T Row<T>(GameObject menu, string name, string text, Player dummy, PlayerSettingsType type, int order) where T : PlayerSettingsItem
	{
		var go = Obj(name, menu);
		Label(go, "Label", text);
		Add<PaintStroke>(go, "_StrokeSprite", Add<UISprite>(Obj("Stroke", go)));
		Add<MenuItemHighlight>(go);
		return Add<T>(go, "_DummyObject", dummy, "_ItemType", type, "_Order", order,
			"_LeftArrow", Add<UISprite>(Obj("LeftArrow", go, false)), "_RightArrow", Add<UISprite>(Obj("RightArrow", go, false)));
	}

	private static UILabel Label(GameObject parent, string name, string text)
	{
		var label = Add<UILabel>(Obj(name, parent));
		label.text = text;
		return label;
	}

	/// <summary>
	/// The leave prompt of the slot's control and, in the controls panel, a picture of each kind of control (only the
	/// one playing the slot is shown).
	/// </summary>
	private static PlayerSelectControls Controls(GameObject panel, bool withWidgets)
	{
		var go = Obj("Controls", panel);
		var leave = Add<PlayerControlTypeSprite>(Obj("Leave", go), "_Sprite", Add<UISprite>(Obj("LeaveSprite", go)), "_ControlTypeSprites", new[]
		{
			new PlayerControlTypeSprite.ControlTypeSprite { ControlType = AssignedControlType.WASD, SpriteName = "gui_prompt_keyboard_Esc" },
			new PlayerControlTypeSprite.ControlTypeSprite { ControlType = AssignedControlType.Arrows, SpriteName = "gui_prompt_keyboard_Backspace" },
			new PlayerControlTypeSprite.ControlTypeSprite { ControlType = AssignedControlType.GamePad, SpriteName = "gui_prompt_pad_B" },
		});
		var widgets = new List<PlayerControlWidget>();
		if (withWidgets)
		{
			widgets.Add(Widget(go, AssignedControlType.WASD, "W fly, A D turn, S taunt"));
			widgets.Add(Widget(go, AssignedControlType.Arrows, "Up fly, Left Right turn, Down taunt"));
			widgets.Add(Widget(go, AssignedControlType.GamePad, "A fly, stick turn, X taunt"));
		}
		return Add<PlayerSelectControls>(go, "_ControlWidgets", widgets.ToArray(), "_LeaveControlSprite", leave, "_AISpriteInfo", new AIControlSpriteInfo[0]);
	}

	private static PlayerControlWidget Widget(GameObject parent, AssignedControlType type, string text)
	{
		var go = Obj(type.ToString(), parent, false);
		Label(go, "Label", text);
		return Add<PlayerControlWidget>(go, "_ControlType", type);
	}

	/// <summary>
	/// For `show`: a widget tinted in the body colour of a colour a slot holds (a swatch) is named by its hue; any
	/// other widget gives null.
	/// </summary>
	public static string ColourName(UIWidget widget)
	{
		Color c = widget.color;
		bool isHeld = false;
		for (int i = 0; i < PlayerManager.MaxPlayers; i++)
		{
			PlayerColors held = PlayerSettingsContainer.GetPlayerSettings(i)._Color;
			isHeld |= held != null && held.bodyColor == c;
		}
		if (!isHeld) return null;
		float max = Mathf.Max(c.r, Mathf.Max(c.g, c.b)), range = max - Mathf.Min(c.r, Mathf.Min(c.g, c.b));
		if (range < 0.1f) return "grey";
		float hue = max == c.r ? (c.g - c.b) / range : max == c.g ? 2f + (c.b - c.r) / range : 4f + (c.r - c.g) / range;
		hue = (hue * 60f + 360f) % 360f;
		string[] names = { "red", "orange", "yellow", "green", "cyan", "blue", "purple", "pink", "red" };
		float[] below = { 15f, 45f, 75f, 165f, 200f, 255f, 300f, 345f, 361f };
		return names[System.Array.FindIndex(below, limit => hue < limit)];
	}
}
