using UnityEngine;
using static Scene;

/// <summary>
/// MainScene as the editor's scene holds it: the ScreenManager with every screen below it, the scene's
/// single-instance managers beside it, the camera and the input manager. Art is left out.
/// </summary>
public static class MainScene
{
	public static void Build()
	{
		var camera = Obj("Main Camera");
		camera.tag = "MainCamera";
		Add<Camera>(camera);
		Add<tk2dCamera>(camera);

		var inControl = Add<InControl.InControlManager>(Obj("InControl"));

		BuildManagers();

		var screens = Obj("ScreenManager");
		Add<ScreenManager>(screens);

		var options = BuildOptionsScreen(screens, inControl);
		Add<Bootstate>(Obj("Bootstate", screens), "_OptionsScreen", options, "_HideOnInitialize", false);

		var logoScreen = Obj("TalbelixLogoController", screens, false);
		var titleCard = Obj("TitleCard", logoScreen);
		Add<MeshRenderer>(titleCard);
		Add<TalbelixLogoController>(logoScreen, "TitleCard", titleCard);

		var title = BuildTitleScreen(screens);
		BackTo(options.gameObject, title);
	}

	/// <summary>The back button leaves the screen for the target.</summary>
	private static void BackTo(GameObject screen, BaseState target)
	{
		var to = Add<AnimatedChangeItemState>(Obj("BackTo" + target.GetType().Name, screen), "_TargetState", target);
		Add<ScreenStateChanger>(screen, "_StateChangeTrigger", StateChangeTrigger.OnBackButton, "_ToAnimatedState", to);
	}

	/// <summary>The objects that SingletonBase finds, the overlay controller, the services and the dialogs.</summary>
	private static void BuildManagers()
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
		Add<PostEffectController>(Obj("PostEffectController"));

		var overlay = Obj("PlatformOverlayController");
		Add<ControllerDisconnectController>(overlay);
		Add<PlatformOverlayController>(overlay);

		Add<ServiceLoader>(Obj("ServiceLoader"), "StandaloneServices", new GameObject[0]);
	}

	private static UIToggle Toggle(GameObject parent, string name)
	{
		return Add<UIToggle>(Obj(name, parent));
	}

	private static OptionsScreen BuildOptionsScreen(GameObject screens, InControl.InControlManager inControl)
	{
		var go = Obj("OptionsScreen", screens, false);
		var panel = Obj("GamePanel", go);
		var firstItem = MenuItem(panel, "AllowPauseItem", "Allow pause", null);
		var optionsPanel = Add<OptionsPanel>(panel, "_DefaultSelectedItem", firstItem);
		return Add<OptionsScreen>(go,
			"_OptionPanels", new[] { optionsPanel },
			"_AllowPauseToggle", Toggle(panel, "AllowPause"),
			"_AllowSlowmoToggle", Toggle(panel, "AllowSlowmo"),
			"_AllowCameraShakeToggle", Toggle(panel, "AllowCameraShake"),
			"_FullScreenToggle", Toggle(panel, "FullScreen"),
			"_EffectEnabledToggle", Toggle(panel, "EffectsEnabled"),
			"_XInputEnabledToggle", Toggle(panel, "XInputEnabled"),
			"_GhostTransparency", Add<GhostTransparencySelector>(Obj("GhostTransparency", panel)),
			"_LanguageSelector", Add<LanguageSelector>(Obj("Language", panel)),
			"_GUISelector", Add<GuiLayoutSelector>(Obj("GuiLayout", panel)),
			"_InputManager", inControl,
			"listMenuItems", new MenuItemBase[0], "selectedMenuItem", firstItem, "forceOriginalSelectedItem", true);
	}

	/// <summary>A menu item: its label, and a ScreenStateChanger that goes to the target screen when it is triggered.</summary>
	private static MenuItemBase MenuItem(GameObject parent, string name, string text, BaseState target)
	{
		var go = Obj(name, parent);
		var label = Add<UILabel>(Obj("Label", go));
		label.text = text;
		var item = Add<MenuItemBase>(go);
		if (target != null)
		{
			var to = Add<AnimatedChangeItemState>(Obj("To" + target.GetType().Name, go), "_TargetState", target);
			Add<ScreenStateChanger>(go, "_ToAnimatedState", to);
		}
		return item;
	}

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
		var logo = Obj("TalbelixLogo", go, false);
		var background = Obj("MenuBackground", go);
		var container = Obj("MainMenuContainer", go);
		var options = screens.GetComponentInChildren<OptionsScreen>(true);
		var items = new[]
		{
			MenuItem(container, "Versus", "Versus", null),
			MenuItem(container, "Challenge", "Challenge", null),
			MenuItem(container, "Options", "Options", options),
			MenuItem(container, "Credits", "Credits", null),
		};
		Link(items);
		return Add<TitleScreen>(go, "talbelixLogo", logo, "MenuBackground", background, "MainMenuContainerObject", container,
			"listMenuItems", new MenuItemBase[0], "selectedMenuItem", items[0]);
	}
}
