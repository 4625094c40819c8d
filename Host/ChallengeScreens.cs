using UnityEngine;
using static Scene;

/// <summary>
/// The challenge screens below the screens, as the editor's scene holds them (art left out): the level select
/// (a carousel of the two challenge types, a carousel of the three difficulties whose options are the level list,
/// the highlighted level's details and its leaderboard), the pre-game with its countdown, the play screen with the
/// clock, the next medal and the penalty labels, the results and the menu after them; beside them the ghost
/// manager, and under the main camera the camera that draws the ghosts. The leaderboard service is a prefab that
/// the ServiceLoader makes.
/// </summary>
public static class ChallengeScreens
{
	/// <summary>The SteamLeaderboard service, for the ServiceLoader's StandaloneServices.</summary>
	public static GameObject LeaderboardService()
	{
		return Engine.BuildPrefab("SteamLeaderboard", go => go.AddComponent<SteamLeaderboard>());
	}

	/// <summary>Builds the screens below the screen manager; back on the challenge types returns to the given screen. Returns the level select, the target of the title's challenge item.</summary>
	public static ChallengeLevelSelect Build(GameObject screens, BaseState back)
	{
		var hud = Obj("ChallengeHUD", screens);
		var timer = BuildTimer(hud);
		// Leaving for the menus puts the clock away, also from a run suspended to the pause menu.
		Set(Object.FindObjectOfType<GameResetter>(), "_ChallengeTimer", timer);
		var ghosts = BuildGhostPlayerManager(timer);
		BuildGhostCamera(Camera.main.gameObject);

		var levelSelect = BuildLevelSelect(screens, back);
		BuildPreGame(screens, levelSelect, ghosts);
		BuildPlayScreen(screens, timer);
		BuildResults(screens, ghosts);
		BuildPostScreenMenu(screens, ghosts);
		return levelSelect;
	}

	private static GameTimerChallengeMode BuildTimer(GameObject hud)
	{
		var go = Obj("ChallengeTimer", hud, false);
		var time = Add<UILabel>(Obj("Time", go));
		return Add<GameTimerChallengeMode>(go, "_TimeLabel", time);
	}

	private static GhostPlayerManager BuildGhostPlayerManager(GameTimer timer)
	{
		var labelContainer = Obj("GhostLabels");
		var label = Engine.BuildPrefab("GhostLabel", go =>
		{
			Add<UILabel>(go);
			Add<WorldSpaceLabel>(go);
			Add<SteamUsernameLabel>(go);
		});
		var ghost = Engine.BuildPrefab("GhostPlayer", go =>
		{
			var pieces = new GameObject[4];
			for (int i = 0; i < 4; i++) pieces[i] = Obj("NarwhalPiece" + (i + 1), go);
			Add<GhostPlayer>(go, "NarwhalPiece1", pieces[0], "NarwhalPiece2", pieces[1], "NarwhalPiece3", pieces[2], "NarwhalPiece4", pieces[3],
				"GhostLabelPrefab", label.GetComponent<WorldSpaceLabel>());
		});
		return Add<GhostPlayerManager>(Obj("GhostPlayerManager"), "_GhostPlayerPrefab", ghost.GetComponent<GhostPlayer>(),
			"_GhostLabelContainer", labelContainer, "_GameTimer", timer);
	}

	/// <summary>The camera under the main camera that draws the ghosts, at the main camera's zoom and the chosen ghost transparency.</summary>
	private static void BuildGhostCamera(GameObject mainCamera)
	{
		var go = Obj("GhostCamera", mainCamera);
		Add<Camera>(go);
		Add<tk2dCamera>(go);
		Add<CameraGhost>(go);
	}

	private static ChallengeLevelSelect BuildLevelSelect(GameObject screens, BaseState back)
	{
		var go = Obj("ChallengeLevelSelect", screens, false);
		var icons = Obj("Icons", go);
		Add<UIPanel>(icons);

		var typeCarousel = Carousel(icons, "TypeCarousel").gameObject;
		Add<ChallengeTypeSelectObject>(CarouselIcon(typeCarousel, "Obstacles", "Obstacles"), "_ChallengeType", ChallengeModeType.Obstacle);
		Add<ChallengeTypeSelectObject>(CarouselIcon(typeCarousel, "Targets", "Targets"), "_ChallengeType", ChallengeModeType.Target);

		// The level list: the options of every difficulty icon, one generated row a level.
		var levelList = Obj("LevelList", icons, false);
		levelList.transform.localPosition = new Vector3(4f, 0f, 0f);
		var rows = Obj("Rows", levelList);
		var row = Obj("LevelRow", rows, false);
		Add<UILabel>(Obj("Label", row));
		Add<MenuItemBase>(row);
		var linker = Add<MenuItemLinker>(rows);
		var generator = Add<MenuGenerator>(levelList, "menuItemObject", row, "_MenuLinker", linker);
		var options = Add<CarouselOptionsContainer>(levelList);

		var difficultyCarousel = Carousel(icons, "DifficultyCarousel").gameObject;
		difficultyCarousel.SetActive(false);
		foreach (ChallengeLevelDifficulty difficulty in new[] { ChallengeLevelDifficulty.Easy, ChallengeLevelDifficulty.Medium, ChallengeLevelDifficulty.Hard })
		{
			Add<LevelDifficultyCarouselObject>(CarouselIcon(difficultyCarousel, difficulty.ToString(), difficulty.ToString()),
				"_Difficulty", difficulty, "_OptionsContainer", options);
		}

		var details = Obj("LevelDetails", go, false);
		Add<UILabel>(Obj("BestTimeTitle", details)).text = "Best time";
		var bestTime = Add<UILabel>(Obj("BestTime", details));
		var bestMedal = Medal(details, "BestMedal");
		var medalTimes = MedalTimes(details);

		var leaderboard = BuildLeaderboard(go);

		var levelSelect = Add<ChallengeLevelSelect>(go,
			"_Selector", typeCarousel.GetComponent<CarouselSelector>(),
			"_IconsParent", icons,
			"_ChallengeTypeSelector", typeCarousel.GetComponent<CarouselSelector>(),
			"_DifficultySelector", difficultyCarousel.GetComponent<CarouselSelector>(),
			"_LevelListGenerator", generator,
			"_LevelListLinker", linker,
			"_LevelDetails", details,
			"_BestTimeLabel", bestTime,
			"_BestMedal", bestMedal,
			"_LevelMedalTimes", medalTimes,
			"_LeaderboardMenu", leaderboard,
			"listMenuItems", new MenuItemBase[0]);

		var to = Add<AnimatedChangeItemState>(Obj("BackTo" + back.GetType().Name, go), "_TargetState", back);
		Add<ScreenStateChanger>(go, "_StateChangeTrigger", StateChangeTrigger.OnBackButton, "_ToAnimatedState", to);
		return levelSelect;
	}

	/// <summary>The leaderboard of the highlighted level: the three views to pick from, a generated row for each score and the loading graphic shown while they are asked for.</summary>
	private static LevelLeaderboardMenu BuildLeaderboard(GameObject parent)
	{
		var go = Obj("Leaderboard", parent);
		Add<UIWidget>(go).alpha = 0f;

		var navigation = Obj("Navigation", go);
		var friends = NavigationItem(navigation, "Friends");
		var myScores = NavigationItem(navigation, "My scores");
		var top = NavigationItem(navigation, "Top");
		var nav = Add<LeaderboardNavigation>(navigation, "_FriendsItem", friends, "_MyScoresItem", myScores, "_TopItem", top,
			"_NavigationButtons", new PlayerControlTypeSprite[0]);

		var rows = Obj("Rows", go);
		var row = Obj("ScoreRow", rows, false);
		var rank = Add<UILabel>(Obj("Rank", row));
		var name = Add<UILabel>(Obj("Name", row));
		var time = Add<UILabel>(Obj("Time", row));
		Add<LeaderboardMenuItem>(row, "_Ranking", rank, "_Name", name, "_TimeLabel", time, "_HighlightColor", Color.yellow);
		var generator = Add<MenuGenerator>(go, "menuItemObject", row);

		var loading = Obj("Loading", go, false);
		Add<UILabel>(Obj("Label", loading)).text = "Loading";
		var offline = Obj("Offline", go, false);
		Add<UILabel>(Obj("Label", offline)).text = "Offline";

		return Add<LevelLeaderboardMenu>(go, "_MenuGenerator", generator, "loadingGraphic", loading, "offlineGraphic", offline, "_Navigation", nav);
	}

	private static MenuItemBase NavigationItem(GameObject parent, string text)
	{
		var go = Obj(text, parent);
		Add<UILabel>(Obj("Label", go)).text = text;
		return Add<MenuItemBase>(go);
	}

	/// <summary>The countdown (3, 2, 1, Go: each flies in, holds and flies out; the end of "1" starts the run).</summary>
	private static void BuildPreGame(GameObject screens, ChallengeLevelSelect levelSelect, GhostPlayerManager ghosts)
	{
		var go = Obj("ChallengePreGameState", screens, false);
		var countdownParent = Obj("Countdown", screens, false);
		var names = new[] { "3", "2", "1", "Go" };
		var objects = new CountdownObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			var item = Obj(names[i], countdownParent, false);
			Add<UILabel>(item).text = names[i];
			var points = new Transform[4];
			float[] x = { 20f, 0.5f, -0.5f, -20f };
			for (int p = 0; p < 4; p++)
			{
				points[p] = Obj(names[i] + "Position" + (p + 1), countdownParent).transform;
				points[p].localPosition = new Vector3(x[p], 0f, 0f);
			}
			objects[i] = Add<CountdownObject>(item, "tweenPosition1", points[0], "tweenPosition2", points[1], "tweenPosition3", points[2], "tweenPosition4", points[3],
				"part1Time", 0.2f, "part2Time", 0.6f, "part3Time", 0.2f, "reportWhenComplete", names[i] == "1");
		}
		var countdown = Add<ChallengeCountdown>(countdownParent, "_CountdownObjects", objects, "_CountdownSounds", new[] { "SFX_3", "SFX_2", "SFX_1", "SFX_Go" },
			"_TimeBetweenObjects", 1f);

		Add<ChallengePreGameState>(go, "_CountdownParent", countdownParent, "_LevelSelect", levelSelect, "_CountdownController", countdown,
			"_GhostPlayerManager", ghosts);
	}

	private static void BuildPlayScreen(GameObject screens, GameTimerChallengeMode timer)
	{
		var go = Obj("ChallengePlayScreen", screens, false);

		var nextMedal = Obj("NextMedal", go);
		var medal = Medal(nextMedal, "Medal");
		var medalTime = Add<UILabel>(Obj("Time", nextMedal));
		var medalTimes = Add<ChallengerTimerMedalTimes>(nextMedal, "_ChallengeGameTimer", timer, "_ChallengeMedal", medal, "_TargetMedalLabel", medalTime,
			"punchScaleAmount", 0.3f, "punchScaleTime", 0.4f);

		var penaltyLabel = Engine.BuildPrefab("PenaltyTime", prefab =>
		{
			Add<UILabel>(prefab);
			Add<WorldSpaceLabel>(prefab);
			Add<PenaltyTime>(prefab);
		});
		var penalties = Add<PenaltyController>(Obj("Penalties", go), "_PenaltyTimePrefab", penaltyLabel);

		Add<ChallengePlayScreen>(go, "_GameTimer", timer, "_MedalTimes", medalTimes, "_PenaltyController", penalties);
	}

	private static void BuildResults(GameObject screens, GhostPlayerManager ghosts)
	{
		var go = Obj("ChallengeResultsScreen", screens, false);
		var overlay = Obj("Overlay", go);
		var main = Obj("MainVisuals", go);
		var level = Add<UILabel>(Obj("LevelName", main));
		var time = Add<UILabel>(Obj("Time", main));
		var difference = Add<UILabel>(Obj("TimeDifference", main));
		var banner = Obj("MedalBanner", main);
		var bannerName = Add<UILabel>(Obj("MedalName", banner));
		var bannerMedal = Add<ChallengeBannerMedal>(banner, "_Medal", Medal(banner, "Medal"), "_MedalNameLabel", bannerName);
		Add<UILabel>(Obj("BestTimeTitle", main)).text = "Best time";
		var best = Add<UILabel>(Obj("BestTime", main));
		var bestMedal = Medal(main, "BestMedal");
		var medalTimes = MedalTimes(main);
		Add<ChallengeResultsScreen>(go, "_MainTimeLabel", time, "_MedalEarned", bannerMedal, "_LevelNameLabel", level, "_TimeDifferenceLabel", difference,
			"_BestTimeLabel", best, "_BestMedal", bestMedal, "_LevelTimes", medalTimes, "_ghostPlayerManager", ghosts, "_MainVisuals", main, "_Overlay", overlay);
	}

	private static void BuildPostScreenMenu(GameObject screens, GhostPlayerManager ghosts)
	{
		var go = Obj("ChallengePostScreenMenu", screens, false);
		var retry = Item(go, "Retry");
		var next = Item(go, "Next level");
		var levelSelect = Item(go, "Level select");
		retry.DownItem = next; next.UpItem = retry;
		next.DownItem = levelSelect; levelSelect.UpItem = next;
		Add<ChallengePostScreenMenu>(go, "_RetryItem", retry, "_NextLevelItem", next, "_LevelSelectItem", levelSelect, "_GhostPlayerManager", ghosts,
			"listMenuItems", new MenuItemBase[0], "selectedMenuItem", retry, "forceOriginalSelectedItem", true);
	}

	private static MenuItemBase Item(GameObject parent, string text)
	{
		var go = Obj(text, parent);
		Add<UILabel>(Obj("Label", go)).text = text;
		return Add<MenuItemBase>(go);
	}

	private static ChallengeMedal Medal(GameObject parent, string name)
	{
		var go = Obj(name, parent);
		var sprite = Add<UISprite>(Obj("Sprite", go));
		return Add<ChallengeMedal>(go, "_MedalSprite", sprite);
	}

	private static LevelMedalTimes MedalTimes(GameObject parent)
	{
		var go = Obj("MedalTimes", parent);
		return Add<LevelMedalTimes>(go,
			"_Platinum", Add<UILabel>(Obj("Platinum", go)),
			"_Gold", Add<UILabel>(Obj("Gold", go)),
			"_Silver", Add<UILabel>(Obj("Silver", go)),
			"_Bronze", Add<UILabel>(Obj("Bronze", go)));
	}
}
