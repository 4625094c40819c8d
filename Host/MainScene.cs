/*
 * Builds the main scene's object tree in code. Build first sets layer collisions and makes the
 * tagged main camera and the input manager. It then adds the screen effects, which go to the
 * managers, and the ScreenManager with the level and player managers. Each screen is built under
 * the ScreenManager before any wiring points at it. Title items and back buttons reach their
 * screens through an AnimatedChangeItemState child paired with a ScreenStateChanger, and the
 * helpers make localized menu items and link them into wrapping columns or rows.
 */
using UnityEngine;
using static Scene;

/// <summary>
/// MainScene as the editor's scene holds it: the ScreenManager with every screen below it, the scene's
/// single-instance managers beside it, the camera and the input manager. Art is left out.
/// </summary>
public static partial class MainScene
{
	public static void Build()
	{
		// The project's layer collision matrix: a defeated player's parts touch no player.
		for (int player = 1; player <= PlayerManager.MaxPlayers; player++)
		{
			// Each layer from "Player1" to "Player" + MaxPlayers ignores "DeadPlayer"; with
			// MaxPlayers 4 that is four calls, and a missing layer name would make NameToLayer
			// return -1.
			Physics.IgnoreLayerCollision(LayerMask.NameToLayer("DeadPlayer"), LayerMask.NameToLayer("Player" + player));
		}

		var camera = Obj("Main Camera");
		// The tag is what makes Camera.main find this object, which ChallengeScreens.Build relies
		// on when it parents the ghost camera.
		camera.tag = "MainCamera";
		Add<Camera>(camera);
		Add<tk2dCamera>(camera);

		// Kept because the options screen receives it as its _InputManager.
		var inControl = Add<InControl.InControlManager>(Obj("InControl"));

		// The effects must exist before BuildManagers, whose PostEffectController is handed them
		// as _Effects.
		BuildManagers(BuildScreenEffects(camera));

		var screens = Obj("ScreenManager");
		var screenManager = Add<ScreenManager>(screens);
		// The ScreenManager becomes LevelLoader's _StateManager, so it has to exist before this
		// call.
		Levels.AddManagers(screenManager);
		Players.AddManagers(camera);

		var options = BuildOptionsScreen(screens, inControl);
		Add<Bootstate>(Obj("Bootstate", screens), "_OptionsScreen", options, "_HideOnInitialize", false);

		var logoScreen = Obj("TalbelixLogoController", screens, false);
		var titleCard = Obj("TitleCard", logoScreen);
		Add<MeshRenderer>(titleCard);
		Add<TalbelixLogoController>(logoScreen, "TitleCard", titleCard);

		var creditsScreen = Obj("CreditsScreen", screens, false);
		var creditsPanel = Obj("CreditsPanel", creditsScreen);
		Add<UILabel>(Obj("Label", creditsPanel)).text = "Credits";
		var credits = Add<CreditsScreen>(creditsScreen, "creditsPanel", creditsPanel, "moveSpeed", 400f, "maxPosition", 1400f, "listMenuItems", new MenuItemBase[0]);

		// Built in chain order so each back target already exists: mode select goes back to title,
		// player select to mode select, and level select to player select.
		var title = BuildTitleScreen(screens);
		var modeSelect = VersusMenus.BuildModeSelect(screens, title);
		var playerSelect = VersusMenus.BuildPlayerSelect(screens, modeSelect);
		Levels.BuildLevelSelect(screens, playerSelect);
		MatchScreens.Build(screens, title);
		// Returns the challenge level select, which becomes the Challenge item's target below.
		var challenge = ChallengeScreens.Build(screens, title);

		// The item names must match those given in BuildTitleScreen, since SetTarget looks them up
		// by path.
		SetTarget(title, "Versus", modeSelect);
		SetTarget(title, "Challenge", challenge);
		SetTarget(title, "Options", options);
		SetTarget(title, "Credits", credits);
		BackTo(options.gameObject, title);
		BackTo(creditsScreen, title);
		BuildDialogs();
	}

	/// <summary>The title item of that name goes to the target screen when triggered.</summary>
	private static void SetTarget(TitleScreen title, string item, BaseState target)
	{
		// Transform.Find returns null for a path that isn't there, so a misspelled item name
		// throws here on .gameObject.
		var go = title.transform.Find("MainMenuContainer/" + item).gameObject;
		var to = Add<AnimatedChangeItemState>(Obj("To" + target.GetType().Name, go), "_TargetState", target);
		Add<ScreenStateChanger>(go, "_ToAnimatedState", to);
	}

	/// <summary>The back button leaves the screen for the target.</summary>
	private static void BackTo(GameObject screen, BaseState target)
	{
		var to = Add<AnimatedChangeItemState>(Obj("BackTo" + target.GetType().Name, screen), "_TargetState", target);
		Add<ScreenStateChanger>(screen, "_StateChangeTrigger", StateChangeTrigger.OnBackButton, "_ToAnimatedState", to);
	}

	/// <summary>
	/// The screen effects on the main camera, and beside it the camera that renders the distortion's normals (awake
	/// before the effect, which takes its texture in Awake).
	/// </summary>
	private static MonoBehaviour[] BuildScreenEffects(GameObject camera)
	{
		var normals = Obj("DistortionCamera");
		Add<Camera>(normals);
		Add<tk2dCamera>(normals);
		var distortionCamera = Add<DistortionRenderTargetCamera>(normals);
		// Components added to an inactive object don't get Awake until it is activated, so
		// DistortionEffect already holds its camera reference when Awake runs on the
		// SetActive(true) below.
		camera.SetActive(false);
		var effects = new MonoBehaviour[] { Add<ScanlineScreenEffect>(camera), Add<DistortionEffect>(camera, "DistortionCamera", distortionCamera) };
		camera.SetActive(true);
		return effects;
	}

	/// <summary>The objects that SingletonBase finds, the overlay controller, the services and the dialogs.</summary>
	private static void BuildManagers(MonoBehaviour[] screenEffects)
	{
		var transition = Obj("TransitionEffectScreen");
		Add<UITexture>(transition);
		var loading = Obj("Loading", transition);
		Add<TransitionEffectScreen>(transition, "timeToTransition", 0.5f, "loadingObject", loading);

		Add<SFXManager>(Obj("SFXManager"));
		Add<ChallengeScoreController>(Obj("ChallengeScoreController"));
		Add<WorldManager>(Obj("WorldManager"));
		Add<PlayerOptions>(Obj("PlayerOptions"));
		Add<TimeController>(Obj("TimeController"));
		Add<BackgroundManager>(Obj("BackgroundManager"));
		Add<MusicPlayer>(Obj("MusicPlayer"));
		Add<DebugWorldHelper>(Obj("DebugWorldHelper"));
		Add<PostEffectController>(Obj("PostEffectController"), "_Effects", screenEffects);

		var overlay = Obj("PlatformOverlayController");
		Add<ControllerDisconnectController>(overlay);
		Add<PlatformOverlayController>(overlay);

		// The only standalone service is the SteamLeaderboard prefab.
		Add<ServiceLoader>(Obj("ServiceLoader"), "StandaloneServices", new[] { ChallengeScreens.LeaderboardService() });
	}

	/// <summary>An options item: a UIToggle whose change calls the options screen's handler.</summary>
	private static MenuItemBase Toggle(GameObject panel, string name, string key, string handler)
	{
		var item = MenuItem(panel, name, key, null);
		// The delegate's target is null here because the options screen doesn't exist yet;
		// BuildOptionsScreen fills it in afterwards.
		Add<UIToggle>(item.gameObject).onChange.Add(new EventDelegate(null, handler));
		return item;
	}

	/// <summary>
	/// labelField names the field of T that receives the value label; it differs per selector type.
	/// </summary>
	private static T Selector<T>(GameObject panel, string name, string key, string labelField) where T : HorizontalSelector
	{
		var go = Obj(name, panel);
		Localized(go, key);
		var value = Add<UILabel>(Obj("Value", go));
		return Add<T>(go, labelField, value);
	}

	/// <summary>Two panels of options, each a column of items; Tab moves to the next panel.</summary>
	private static OptionsScreen BuildOptionsScreen(GameObject screens, InControl.InControlManager inControl)
	{
		var go = Obj("OptionsScreen", screens, false);
		var game = Obj("GamePanel", go);
		var display = Obj("DisplayPanel", go, false);
		// Each item's order here is its place in the column Link builds below; the first of each
		// panel is also that panel's default.
		MenuItemBase pause = Toggle(game, "AllowPause", "Options_AllowPause", "AllowPauseToggled"),
			slowmo = Toggle(game, "AllowSlowmo", "Options_SlowMotion", "AllowSlowmoToggled"),
			shake = Toggle(game, "AllowCameraShake", "Options_CameraShake", "AllowCameraShakeToggled"),
			full = Toggle(display, "FullScreen", "Options_FullScreen", "FullScreenToggled"),
			effects = Toggle(display, "EffectsEnabled", "Options_ScreenEffects", "EffectsEnabledToggled"),
			xinput = Toggle(display, "XInputEnabled", "Options_XInput", "EnableXInputToggled");
		var ghost = Selector<GhostTransparencySelector>(game, "GhostTransparency", "Options_GhostTransparency", "_ValueLabel");
		var layout = Selector<GuiLayoutSelector>(game, "GuiLayout", "Options_GUILayout", "_LayoutLabel");
		var language = Selector<LanguageSelector>(display, "Language", "Options_Language", "_LanguageLabel");
		Link(pause, slowmo, shake, ghost, layout);
		Link(full, effects, xinput, language);
		var screen = Add<OptionsScreen>(go,
			"_OptionPanels", new[] { Add<OptionsPanel>(game, "_DefaultSelectedItem", pause), Add<OptionsPanel>(display, "_DefaultSelectedItem", full) },
			"_AllowPauseToggle", pause.GetComponent<UIToggle>(),
			"_AllowSlowmoToggle", slowmo.GetComponent<UIToggle>(),
			"_AllowCameraShakeToggle", shake.GetComponent<UIToggle>(),
			"_FullScreenToggle", full.GetComponent<UIToggle>(),
			"_EffectEnabledToggle", effects.GetComponent<UIToggle>(),
			"_XInputEnabledToggle", xinput.GetComponent<UIToggle>(),
			"_GhostTransparency", ghost,
			"_LanguageSelector", language,
			"_GUISelector", layout,
			"_InputManager", inControl,
			"listMenuItems", new MenuItemBase[0], "selectedMenuItem", pause, "forceOriginalSelectedItem", true);
		// The true flag includes inactive children, so the toggles on the hidden display panel are
		// also pointed at the screen; onChange[0] is the single delegate Toggle added.
		foreach (var toggle in go.GetComponentsInChildren<UIToggle>(true)) toggle.onChange[0].target = screen;
		return screen;
	}

	/// <summary>A label whose text is the text table's for the key, in the language in use.</summary>
	private static UILabel Localized(GameObject parent, string key)
	{
		var label = Add<UILabel>(Obj("Label", parent));
		Add<UILocalize>(label.gameObject, "key", key);
		return label;
	}

	/// <summary>A menu item: its localized label, and a ScreenStateChanger that goes to the target screen when it is triggered.</summary>
	private static MenuItemBase MenuItem(GameObject parent, string name, string key, BaseState target)
	{
		var go = Obj(name, parent);
		Localized(go, key);
		var item = Add<MenuItemBase>(go);
		if (target != null)
		{
			var to = Add<AnimatedChangeItemState>(Obj("To" + target.GetType().Name, go), "_TargetState", target);
			Add<ScreenStateChanger>(go, "_ToAnimatedState", to);
		}
		return item;
	}

	/// <summary>
	/// For a column of 5, item 0 gets Down 1 and Up 4, and item 4 gets Down 0, so navigation wraps
	/// at both ends. Adding Length before subtracting keeps the index non-negative, because C#'s %
	/// keeps the sign of the left operand.
	/// </summary>
	private static void Link(params MenuItemBase[] column)
	{
		for (int i = 0; i < column.Length; i++)
		{
			column[i].DownItem = column[(i + 1) % column.Length];
			column[i].UpItem = column[(i + column.Length - 1) % column.Length];
		}
	}

	private static TitleScreen BuildTitleScreen(GameObject screens)
	{
		var go = Obj("TitleScreen", screens, false);
		// The logo starts inactive; the TitleScreen receives it as talbelixLogo.
		var logo = Obj("TalbelixLogo", go, false);
		var background = Obj("MenuBackground", go);
		var container = Obj("MainMenuContainer", go);
		var items = new[]
		{
			MenuItem(container, "Versus", "Menu_Versus", null),
			MenuItem(container, "Challenge", "Menu_Challenge", null),
			MenuItem(container, "Options", "Menu_Options", null),
			MenuItem(container, "Credits", "Menu_Credits", null),
		};
		Link(items);
		// Only the first item is given as the selected one; listMenuItems is left empty.
		return Add<TitleScreen>(go, "talbelixLogo", logo, "MenuBackground", background, "MainMenuContainerObject", container,
			"listMenuItems", new MenuItemBase[0], "selectedMenuItem", items[0]);
	}

	/// <summary>The dialog controller with its yes/no and OK dialogs; their buttons pass the selection along with a MenuItemChanger.</summary>
	public static void BuildDialogs()
	{
		var go = Obj("Dialogs");
		var yesNo = Dialog(go, "YesNoDialog", "Yes", "No");
		var ok = Dialog(go, "OkDialog", "OK");
		// Index 0 is Yes and 1 is No, in the order the button names were passed to Dialog.
		Add<YesNoDialog>(yesNo.gameObject, "_YesButton", yesNo[0], "_NoButton", yesNo[1], "_DefaultItem", yesNo[0], "_Title", yesNo.Title, "_ConfirmationText", yesNo.Text);
		Add<OkDialog>(ok.gameObject, "_OkButton", ok[0], "_DefaultItem", ok[0], "_Title", ok.Title, "_ConfirmationText", ok.Text);
		Add<DialogController>(go, "_YesNoDialog", yesNo.gameObject.GetComponent<YesNoDialog>(), "_OkDialog", ok.gameObject.GetComponent<OkDialog>());
	}

	/// <summary>
	/// A dialog's button items in order, together with its root object and its title and text
	/// labels.
	/// </summary>
	private class DialogParts : System.Collections.Generic.List<MenuItemBase> { public GameObject gameObject; public UILabel Title, Text; }

	private static DialogParts Dialog(GameObject parent, string name, params string[] buttons)
	{
		var go = Obj(name, parent, false);
		Add<UIPanel>(go);
		var parts = new DialogParts { gameObject = go, Title = Add<UILabel>(Obj("Title", go)), Text = Add<UILabel>(Obj("Text", go)) };
		foreach (var text in buttons)
		{
			// The localization key is "Menu_" plus the button text, for example "Menu_Yes".
			var item = MenuItem(go, text, "Menu_" + text, null);
			Add<MenuItemChanger>(item.gameObject);
			parts.Add(item);
		}
		// Left and right wrap as in Link; with the single OK button, the item becomes its own left
		// and right neighbor, since (0 + 1) % 1 and (0 + 0) % 1 are both 0.
		for (int i = 0; i < parts.Count; i++)
		{
			parts[i].RightItem = parts[(i + 1) % parts.Count];
			parts[i].LeftItem = parts[(i + parts.Count - 1) % parts.Count];
		}
		return parts;
	}
}
