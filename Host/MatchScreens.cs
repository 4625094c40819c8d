using System.Reflection;
using UnityEngine;
using static Scene;

/// <summary>
/// The screens of a versus match in MainScene, as the editor's scene holds them (art left out): the pre-game with its
/// countdown and round intro, the match with its in-game GUI (a layout of player GUIs for each GUI layout option, and
/// the clock) and the "pierce" word, the round and match banners, the round win screen, the score screens with their podiums
/// and the menu after them, the post-game that returns to the title, the pause menu and its confirmation; beside them
/// the game resetter, the heart drop score controller and the controller-disconnect overlay.
/// </summary>
public static class MatchScreens
{
	private const int RoundIcons = 5;
	private const int HeartIcons = 5;

	public static void Build(GameObject screens, BaseState title)
	{
		Add<GameResetter>(Obj("GameResetter"));
		Add<HeartDropScoreController>(Obj("HeartDropScoreController"));
		BuildDisconnectOverlay();

		var inGameGUI = BuildInGameGUI(screens);
		var timer = BuildTimer(inGameGUI.gameObject);
		var pierce = Obj("PierceText", screens, false);
		Add<UILabel>(pierce).text = "Pierce!";
		var pierceText = Add<PierceText>(pierce);

		var preGame = Obj("PreGameState", screens, false);
		var countdown = Add<UILabel>(Obj("CountdownLabel", preGame, false));
		var preRound = Visual<PreRoundVisual>(preGame, "PreRoundVisual");
		Add<PreGameState>(preGame, "_CountdownLabel", countdown, "_InGameGUI", inGameGUI, "_PreRoundVisual", preRound,
			"pierceText", pierceText, "gametimer", timer);

		var game = Obj("GameScreen", screens, false);
		// Beside the screens, not under the game screen: its outro runs on after the game screen has made way for the results.
		var endGame = Visual<EndGameVisual>(screens, "EndGameVisual");
		Add<GameScreen>(game, "_EndGameDelay", 0.5f, "gameTimer", timer, "pierceText", pierce, "_InGameGUI", inGameGUI,
			"_ModeSelect", screens.GetComponentInChildren<ModeSelect>(true), "_LevelSelect", screens.GetComponentInChildren<LevelSelect>(true),
			"_EndGameVisual", endGame);

		BuildRoundWinScreen(screens);
		BuildScoreScreens(screens, timer);
		Add<PostGameState>(Obj("PostGameState", screens, false), "gameTimer", timer);
		BuildPauseScreens(screens, inGameGUI.gameObject, timer);
	}

	/// <summary>The overlay that ControllerDisconnectController (on the scene's overlay controller) shows while a playing gamepad is unplugged.</summary>
	private static void BuildDisconnectOverlay()
	{
		var controller = Object.FindObjectOfType<ControllerDisconnectController>();
		var overlay = Obj("ControllerDisconnectOverlay", controller.gameObject);
		Add<UIPanel>(overlay);
		Add<UILabel>(Obj("Label", overlay)).text = "Controller disconnected";
		Set(controller, "_DisconnectOverlay", overlay);
	}

	/// <summary>The HUD: a layout for each GUI layout option, each with a player GUI for each slot and the heart drop GUIs.</summary>
	private static IngameGUI BuildInGameGUI(GameObject screens)
	{
		var go = Obj("InGameGUI", screens, false);
		foreach (GUILayoutType type in new[] { GUILayoutType.Standard, GUILayoutType.Compact })
		{
			var layout = Obj(type.ToString(), go);
			var playerGUIs = new PlayerGUI[PlayerManager.MaxPlayers];
			for (int i = 0; i < playerGUIs.Length; i++) playerGUIs[i] = BuildPlayerGUI(layout, i + 1);
			var heartDrop = Obj("HeartDrop", layout, false);
			Add<HeartDropGUILayout>(heartDrop, "_GamePadUI", HeartDropGUI(heartDrop, "Gamepad"), "_NarwhalGUI", HeartDropGUI(heartDrop, "Narwhals"));
			Add<IngameGUILayout>(layout, "_PlayerGUIs", playerGUIs, "_HeartDropGUIs", heartDrop.GetComponent<HeartDropGUILayout>(), "_LayoutType", type);
		}
		return Add<IngameGUI>(go);
	}

	/// <summary>A player's lives (a heart each, or one heart and a count), score against the score to win, and round wins.</summary>
	private static PlayerGUI BuildPlayerGUI(GameObject layout, int playerNumber)
	{
		var go = Obj("Player" + playerNumber, layout);
		Add<UIWidget>(go);
		var icon = Sprite(go, "NarwhalIcon", "gui_statusBar_narwhal");
		var statusBar = Sprite(go, "StatusBar", "gui_statusBar");
		var hearts = Obj("Hearts", go);
		for (int i = 1; i <= HeartIcons; i++) Add<HeartIcon>(Sprite(hearts, "Heart" + i, "gui_statusBar_heart").gameObject);
		var lives = Label(go, "LivesCount", "");
		var score = Label(go, "Score", "0");
		var maxScore = Label(go, "MaxScore", "");
		return Add<PlayerGUI>(go, "rounds", RoundWins(go), "narwhalIcon", icon, "_ScoreLabel", score, "_MaxScoreLabel", maxScore,
			"_LivesCountLabel", lives, "_StatusBar", statusBar);
	}

	private static HeartDropGUI HeartDropGUI(GameObject parent, string name)
	{
		var go = Obj(name, parent);
		return Add<HeartDropGUI>(go, "_Rounds", RoundWins(go), "_ScoreLabel", Label(go, "Score", "0"), "_MaxScoreLabel", Label(go, "MaxScore", ""));
	}

	private static PlayerRoundWins RoundWins(GameObject parent)
	{
		var go = Obj("Rounds", parent);
		for (int i = 1; i <= RoundIcons; i++) Add<RoundIcon>(Sprite(go, "Round" + i, "gui_statusBar_rounds").gameObject);
		return Add<PlayerRoundWins>(go);
	}

	/// <summary>The clock on the HUD (which the pause menu hides when it leaves the match): the time left of the limit and the level's name.</summary>
	private static GameTimer BuildTimer(GameObject inGameGUI)
	{
		var go = Obj("GameTimer", inGameGUI, false);
		return Add<GameTimer>(go, "_TimeLabel", Label(go, "Time", ""), "_LevelLabel", Label(go, "Level", ""));
	}

	/// <summary>A banner: its text, the paint stroke behind it, and the widget it fades.</summary>
	private static T Visual<T>(GameObject parent, string name) where T : GameMatchVisual
	{
		var go = Obj(name, parent, false);
		Add<UIWidget>(go);
		var stroke = Sprite(go, "PaintStroke", "gui_paintStroke");
		return Add<T>(go, "_EndGameText", Label(go, "Text", ""), "_PaintStroke", stroke);
	}

	private static void BuildRoundWinScreen(GameObject screens)
	{
		var go = Obj("RoundWinScreen", screens, false);
		var roundWin = Visual<RoundWinVisual>(go, "RoundWinVisual");
		Set(roundWin, "_BottomLabelInfo", Label(roundWin.gameObject, "Winner", ""));
		var heartDrop = Visual<HeartDropRoundVisual>(go, "HeartDropRoundVisual");
		Set(heartDrop, "_GamepadSprite", Sprite(heartDrop.gameObject, "Gamepad", "gui_heartDrop_gamepad"),
			"_NarwhalsSprite", Sprite(heartDrop.gameObject, "Narwhals", "gui_heartDrop_narwhals"));
		Add<RoundWinScreen>(go, "_RoundWinVisual", roundWin, "_HeartDropRoundVisual", heartDrop);
	}

	/// <summary>
	/// The results: a podium for each player (the heart drop screen: one for each side) rising by rank with a dummy of the
	/// player on it and the match's scores below; then the menu over them.
	/// </summary>
	private static void BuildScoreScreens(GameObject screens, GameTimer timer)
	{
		var scoreScreens = Obj("ScoreScreens", screens);
		Add<VersusScoreScreen>(scoreScreens);
		var prefab = PlayerPrefab();

		var versus = Obj("VersusWinScreen", scoreScreens, false);
		var podiums = new PlayerResultsObject[PlayerManager.MaxPlayers];
		for (int i = 0; i < podiums.Length; i++)
		{
			var podium = Podium<PlayerResultsObject>(versus, "Podium" + (i + 1));
			var dummy = Dummy(prefab, podium.gameObject, "PlayerDummy");
			Set(podium, "_PlayerDummy", dummy.GetComponent<Player>(), "_PlayerNumber", i + 1);
			podiums[i] = podium;
		}
		Add<VersusWinScreen>(versus, ScoreScreenFields(versus, "_ResultObjects", podiums));

		var heartDrop = Obj("HeartDropScoreScreen", scoreScreens, false);
		var gamepad = Podium<HeartDropResultPodium>(heartDrop, "GamepadPodium");
		Set(gamepad, "_PodiumType", HeartDropPlayerPointType.Gamepad, "_TintColor", new Color(1f, 0.5f, 0f));
		var narwhals = Podium<NarwhalsPodium>(heartDrop, "NarwhalsPodium");
		var group = Obj("NarwhalDummies", narwhals.gameObject);
		var dummies = new PlayerDummy[PlayerManager.MaxPlayers];
		for (int i = 0; i < dummies.Length; i++) dummies[i] = WithoutIndicator(Dummy(prefab, group, "PlayerDummy" + (i + 1)));
		for (int count = 1; count <= PlayerManager.MaxPlayers; count++)
		{
			var layout = Obj("Layout" + count, group);
			var positions = new Transform[count];
			for (int p = 0; p < positions.Length; p++)
			{
				positions[p] = Obj("Position" + (p + 1), layout).transform;
				positions[p].localPosition = new Vector3((p - (positions.Length - 1) / 2f) * 40f, 0f, 0f);
			}
			Add<DummyPlayerLayout>(layout, "_LayoutType", (DummyPlayerLayoutType)count, "_DummyPositions", positions);
		}
		Set(narwhals, "_PodiumType", HeartDropPlayerPointType.Narwhal, "_TintColor", new Color(0f, 0.6f, 1f),
			"_NarwhalsPodiumDummy", Add<NarwhalsPodiumDummy>(group, "_PlayerDummys", dummies));
		Add<HeartDropScoreScreen>(heartDrop, ScoreScreenFields(heartDrop, "_GamepadPodium", gamepad, "_NarwhalsPodium", narwhals));

		var menu = Obj("ScoreScreenMenu", scoreScreens, false);
		var background = Obj("MenuBackground", menu);
		Add<UISprite>(background);
		var menuTitle = Obj("Title", menu);
		var container = Obj("MenuContainer", menu);
		var rematch = Item(container, "Rematch");
		var levelSelect = Item(container, "Level select");
		var playerSelect = Item(container, "Player select");
		var exit = Item(container, "Title");
		Link(rematch, levelSelect, playerSelect, exit);
		Add<ScoreScreenMenu>(menu, "rematchItem", rematch, "levelSelectItem", levelSelect, "playerSelectItem", playerSelect, "exitItem", exit,
			"gameTimer", timer, "MenuBackground", background, "menuContainer", container, "title", menuTitle,
			"listMenuItems", new MenuItemBase[0], "selectedMenuItem", rematch, "forceOriginalSelectedItem", true);
	}

	/// <summary>The overlay, the results title and the confetti of a score screen, and its own fields.</summary>
	private static object[] ScoreScreenFields(GameObject screen, params object[] fields)
	{
		var overlay = Obj("Overlay", screen, false);
		Add<UISprite>(overlay);
		var topLabels = Obj("TopLabels", screen, false);
		Label(topLabels, "Title", "Results");
		var confetti = Obj("Confetti", screen, false);
		Add<ParticleSystem>(confetti);
		var all = new System.Collections.Generic.List<object> { "_Overlay", overlay, "_TopLabelsContainers", new[] { topLabels }, "_Confetti", confetti };
		all.AddRange(fields);
		return all.ToArray();
	}

	/// <summary>
	/// A podium: the bar that grows to the rank's height, the reference the dummy follows up, the score details, the rank
	/// sprite and the first place medal.
	/// </summary>
	private static T Podium<T>(GameObject screen, string name) where T : BaseScorePodium
	{
		var go = Obj(name, screen, false);
		var bar = Sprite(go, "Bar", "gui_results_podium");
		bar.height = 0;
		var resize = Add<TweenResizedSprite>(bar.gameObject, "_Sprite", bar, "_TargetSize", new Vector2(bar.width, 0f));
		var top = Obj("Top", bar.gameObject);

		var details = Obj("ScoreDetails", go);
		var scoreDetails = Add<ScoreScreenDetails>(details, "_PrimaryDetails", Detail(details, "Primary"), "_SecondaryDetails", Detail(details, "Secondary"),
			"_RoundDetails", Detail(details, "Rounds"));

		var rank = Obj("Rank", go, false);
		var rankSprite = Add<ScoreScreenRankSprite>(rank, "_MainSprite", Sprite(rank, "Main", "gui_results_1"), "_ShadowSprite", Sprite(rank, "Shadow", "gui_results_1_shadow"));
		var medal = Sprite(go, "Medal", "gui_results_medal").gameObject;
		medal.SetActive(false);
		return Add<T>(go, "_ResizingSprite", resize, "_ScoreDetails", scoreDetails, "_SpritesToTint", new UIWidget[] { bar },
			"_DummyMovementReference", top, "_RanksSprite", rankSprite, "_Medal", medal);
	}

	private static ScoreScreenDetail Detail(GameObject parent, string name)
	{
		var go = Obj(name, parent);
		return Set(new ScoreScreenDetail(), "_DisplayLabel", Label(go, "Label", ""), "_DisplayValue", Label(go, "Value", ""),
			"_DisplaySprite", Sprite(go, "Icon", ""));
	}

	/// <summary>A copy of the player prefab standing on a podium, its physics taken off by PlayerDummy; hidden until the podium shows it.</summary>
	private static PlayerDummy Dummy(Player prefab, GameObject parent, string name)
	{
		var go = Object.Instantiate(prefab.gameObject);
		go.name = name;
		go.transform.SetParent(parent.transform, false);
		go.SetActive(false);
		return Add<PlayerDummy>(go);
	}

	/// <summary>
	/// A narwhal podium dummy stands for a slot whether anyone joined it or not (NarwhalsPodiumDummy colours all of them
	/// from the slots' settings), so it has no colour indicator, which would need a chosen colour.
	/// </summary>
	private static PlayerDummy WithoutIndicator(PlayerDummy dummy)
	{
		var player = dummy.GetComponent<Player>();
		var indicator = (GameObject)typeof(Player).GetField("myIndicator", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(player);
		Object.Destroy(indicator);
		Set(player, "myIndicator", null);
		return dummy;
	}

	/// <summary>The player prefab that the scene's PlayerManager spawns from.</summary>
	private static Player PlayerPrefab()
	{
		var manager = Object.FindObjectOfType<PlayerManager>();
		return (Player)typeof(PlayerManager).GetField("_PlayerPrefab", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
	}

	/// <summary>
	/// The pause menu (resume, restart, quit) over the match, and the yes/no confirmation that restart and quit ask first.
	/// </summary>
	private static void BuildPauseScreens(GameObject screens, GameObject inGameGUI, GameTimer timer)
	{
		var pause = Obj("PauseScreen", screens, false);
		Label(pause, "Title", "Paused");
		var resume = Item(pause, "Resume");
		var restart = Item(pause, "Restart");
		var quit = Item(pause, "Quit");
		Link(resume, restart, quit);
		Add<PauseScreen>(pause, "resumeItem", resume, "restartItem", restart, "exitItem", quit, "_InGameGUI", inGameGUI,
			"listMenuItems", new MenuItemBase[0], "selectedMenuItem", resume);

		var confirmation = Obj("PauseConfirmation", screens, false);
		var question = Label(confirmation, "Question", "");
		var yes = Item(confirmation, "Yes");
		var no = Item(confirmation, "No");
		yes.RightItem = yes.DownItem = no;
		no.LeftItem = no.UpItem = yes;
		Add<PauseConfirmation>(confirmation, "gameTimer", timer, "_YesItem", yes, "_NoItem", no, "_ConfirmationLabel", question,
			"listMenuItems", new MenuItemBase[0], "selectedMenuItem", no, "forceOriginalSelectedItem", true);
	}

	private static MenuItemBase Item(GameObject parent, string text)
	{
		var go = Obj(text, parent);
		Label(go, "Label", text);
		return Add<MenuItemBase>(go);
	}

	private static void Link(params MenuItemBase[] column)
	{
		for (int i = 0; i < column.Length; i++)
		{
			column[i].DownItem = column[(i + 1) % column.Length];
			column[i].UpItem = column[(i + column.Length - 1) % column.Length];
		}
	}

	private static UILabel Label(GameObject parent, string name, string text)
	{
		var label = Add<UILabel>(Obj(name, parent));
		label.text = text;
		return label;
	}

	private static UISprite Sprite(GameObject parent, string name, string spriteName)
	{
		var sprite = Add<UISprite>(Obj(name, parent));
		sprite.spriteName = spriteName;
		return sprite;
	}
}
