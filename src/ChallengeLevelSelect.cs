using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The challenge menu, reached from the title screen. One player (the first control to press
/// continue here joins as the challenge player) picks the challenge type on one carousel
/// (obstacles or targets), then a difficulty on a second carousel. A difficulty icon opens its
/// options, the level list: the type's levels of that difficulty, in their order. The highlighted
/// level becomes the current challenge level; its best time, best medal and medal times are shown,
/// and the leaderboard button shows or hides its leaderboard. Continue on a level fades out and
/// goes on to the challenge pre-game. Back closes the list, leaves the difficulties for the types,
/// and on the types leaves the screen through its screen changer.
/// </summary>
public class ChallengeLevelSelect : CarouselBaseScreen
{
	private enum SelectStage
	{
		ChallengeType,
		Difficulty,
		LevelList
	}

	/// <summary>
	/// The difficulty whose levels are listed, set by the difficulty icons.
	/// </summary>
	public static ChallengeLevelDifficulty LevelDifficulty { get; set; }

	[SerializeField]
	private CarouselSelector _ChallengeTypeSelector;

	[SerializeField]
	private CarouselSelector _DifficultySelector;

	/// <summary>
	/// Makes a row of the level list for each level; its template sits in the difficulty icons'
	/// options container.
	/// </summary>
	[SerializeField]
	private MenuGenerator _LevelListGenerator;

	[SerializeField]
	private MenuItemLinker _LevelListLinker;

	/// <summary>
	/// The highlighted level's details, shown with the list.
	/// </summary>
	[SerializeField]
	private GameObject _LevelDetails;

	[SerializeField]
	private UILabel _BestTimeLabel;

	[SerializeField]
	private ChallengeMedal _BestMedal;

	[SerializeField]
	private LevelMedalTimes _LevelMedalTimes;

	[SerializeField]
	private LevelLeaderboardMenu _LeaderboardMenu;

	private SelectStage _Stage;

	private Dictionary<MenuItemBase, ChallengeLevelStoredData> _LevelItems = new Dictionary<MenuItemBase, ChallengeLevelStoredData>();

	private MenuItemBase _HighlightedLevelItem;

	private MenuItemBase _FirstLevelItem;

	/// <summary>
	/// While the chosen level fades out, input is ignored so it cannot be chosen twice.
	/// </summary>
	private bool _IsLoading;

	public override void Enter()
	{
		_IsLoading = false;
		SingletonBase<PlayerOptions>.Instance.IsInChallengeMode = true;
		SingletonBase<MusicPlayer>.Instance.StartPlaylist(MusicPlaylistType.Menus);

		// The screen always opens on the challenge types, the level list of the last visit closed.
		HideLevelList();
		if (_DifficultySelector.IsInOptionsSelection)
		{
			_DifficultySelector.Enter(true);
		}
		_Stage = SelectStage.ChallengeType;
		SetSelectorState(_DifficultySelector, false);
		SetSelectorState(_ChallengeTypeSelector, true);
		_Selector = _ChallengeTypeSelector;

		base.Enter();

		SetChallengeMenuControls();
	}

	public override void Exit()
	{
		HideLevelList();
		base.Exit();
	}

	/// <summary>
	/// Once the challenge player has joined, only that player's control drives the menu; until
	/// then every control can.
	/// </summary>
	private void SetChallengeMenuControls()
	{
		if (PlayerControlManager.ActivePlayerControls.Count > 0)
		{
			SetMenuControls(PlayerControlManager.ActivePlayerControls);
		}
		else
		{
			SetMenuControls(PlayerControlManager.PossiblePlayerControls);
		}
	}

	/// <summary>
	/// The first control to press continue joins as the challenge player, in the first slot, and
	/// takes the first free colour if the slot has none; its press goes on to act on the menu in
	/// the same frame.
	/// </summary>
	private void JoinChallengePlayer()
	{
		if (PlayerControlManager.ActivePlayerControls.Count > 0)
		{
			return;
		}

		IPlayerControl joiningControl = PlayerControlManager.PossiblePlayerControls.FirstOrDefault(control => control.CheckContinueButton());
		if (joiningControl != null)
		{
			PlayerControlManager.AddNewPlayerControl(joiningControl, 0);

			PlayerSettings settings = PlayerSettingsContainer.GetPlayerSettings(joiningControl.PlayerSlotIndex);
			if (settings._Color == null)
			{
				settings._Color = PlayerColorContainer.SelectNextColor(PlayerSettingsItemDirection.None, null);
			}

			SetChallengeMenuControls();
		}
	}

	public override void UpdateState()
	{
		if (_IsLoading || PlatformOverlayController.IsOverlayOn)
		{
			return;
		}

		JoinChallengePlayer();

		switch (_Stage)
		{
		case SelectStage.ChallengeType:
			base.UpdateState();
			break;

		case SelectStage.Difficulty:
			// Back on the difficulties goes to the types, not through the screen changers.
			SetScreenChangerState(false);
			if (!_Selector.IsInOptionsSelection && IsBackPressed())
			{
				ShowChallengeTypes();
				return;
			}

			base.UpdateState();

			// A difficulty icon has opened its options.
			if (_Selector.IsInOptionsSelection)
			{
				ShowLevelList();
			}
			break;

		case SelectStage.LevelList:
			SetScreenChangerState(false);
			UpdateLevelList();
			break;
		}
	}

	private bool IsBackPressed()
	{
		return _MenuControls.Any(control => control.CheckBackButton());
	}

	/// <summary>
	/// The carousel screen runs the list: the arrows move the highlight, continue goes on with the
	/// highlighted level and back closes the list.
	/// </summary>
	private void UpdateLevelList()
	{
		if (!_Selector.IsInOptionsSelection)
		{
			HideLevelList();
			_Stage = SelectStage.Difficulty;
			return;
		}

		// The first level is highlighted from the list's first update on, so the press that
		// opened the list does not also choose it.
		if (selectedMenuItem == null && _FirstLevelItem != null)
		{
			SelectedMenuItem = _FirstLevelItem;
			LevelHighlighted(_FirstLevelItem);
			return;
		}

		if (_LeaderboardMenu != null && _MenuControls.Any(control => control.CheckLeaderboard()))
		{
			ToggleLeaderboard();
		}

		base.UpdateState();

		if (_Stage == SelectStage.LevelList && selectedMenuItem != null && selectedMenuItem != _HighlightedLevelItem)
		{
			LevelHighlighted(selectedMenuItem);
		}
	}

	/// <summary>
	/// Reached from a challenge type icon, once the type is set: the difficulties come next. In
	/// the level list it is the continue on the highlighted level.
	/// </summary>
	public override void ContinueToNextScreen()
	{
		switch (_Stage)
		{
		case SelectStage.ChallengeType:
			ShowDifficulties();
			base.ContinueToNextScreen();
			break;

		case SelectStage.LevelList:
			StartChallengeLevel();
			break;
		}
	}

	private void ShowChallengeTypes()
	{
		SetSelectorState(_DifficultySelector, false);
		SetSelectorState(_ChallengeTypeSelector, true);
		_Stage = SelectStage.ChallengeType;
		ChangeSelector(_ChallengeTypeSelector, false);

		// The screen changers wake after a moment, so the back press that came here does not also
		// leave the screen.
		DelayStateChange(0.35f);
	}

	private void ShowDifficulties()
	{
		SetSelectorState(_ChallengeTypeSelector, false);
		SetSelectorState(_DifficultySelector, true);
		_Stage = SelectStage.Difficulty;
		ChangeSelector(_DifficultySelector, true);
	}

	private void ChangeSelector(CarouselSelector selector, bool allowReset)
	{
		_Selector = selector;
		_Selector.SetMenuScreen(this);
		_Selector.Enter(allowReset);
	}

	private static void SetSelectorState(CarouselSelector selector, bool isActive)
	{
		if (selector != null)
		{
			selector.gameObject.SetActive(isActive);
		}
	}

	/// <summary>
	/// Lists the levels of the current type and difficulty, in their order.
	/// </summary>
	private void ShowLevelList()
	{
		_Stage = SelectStage.LevelList;

		ClearLevelItems();

		IEnumerable<ChallengeLevelStoredData> levels = ChallengeLevelManager.GetLevels(ChallengeLevelManager.CurrentChallengeType)
			.Where(level => level.difficulty == LevelDifficulty);

		_LevelListGenerator.Generate<ChallengeLevelStoredData>(levels, OnLevelItemGenerated, OnLevelListGenerated);
	}

	private void OnLevelItemGenerated(GameObject generatedItem, ChallengeLevelStoredData levelInfo)
	{
		MenuItemBase menuItem = generatedItem.GetComponent<MenuItemBase>();
		menuItem.SetScreen(this);
		menuItem.Reset();

		generatedItem.name = levelInfo.title;
		UILabel titleLabel = generatedItem.GetComponentInChildren<UILabel>();
		if (titleLabel != null)
		{
			titleLabel.text = levelInfo.title;
		}

		_LevelItems[menuItem] = levelInfo;
	}

	private void OnLevelListGenerated()
	{
		_FirstLevelItem = _LevelListLinker.GetFirstMenuItem();
	}

	/// <summary>
	/// The highlighted level becomes the current level: its details are shown and an open
	/// leaderboard shows its board.
	/// </summary>
	private void LevelHighlighted(MenuItemBase levelItem)
	{
		ChallengeLevelStoredData levelInfo;
		if (!_LevelItems.TryGetValue(levelItem, out levelInfo))
		{
			return;
		}

		_HighlightedLevelItem = levelItem;
		ChallengeLevelManager.CurrentLevelInformation = levelInfo;

		ShowLevelDetails(levelInfo);

		if (_LeaderboardMenu != null && _LeaderboardMenu.IsShowing)
		{
			_LeaderboardMenu.Refresh();
		}
	}

	private void ShowLevelDetails(ChallengeLevelStoredData levelInfo)
	{
		SetObjectActive(_LevelDetails, true);

		float? bestTime = SingletonBase<ChallengeScoreController>.Instance.GetLevelScore(levelInfo.id);

		if (_BestTimeLabel != null)
		{
			// No stored best time: a placeholder instead of a formatted zero.
			_BestTimeLabel.text = bestTime.HasValue ? StringFormatter.FormatGameTime(bestTime.Value) : "--:--.---";
		}

		if (_BestMedal != null)
		{
			_BestMedal.SetMedalType(levelInfo.medalTimes.GetMedalType(bestTime));
		}

		if (_LevelMedalTimes != null)
		{
			_LevelMedalTimes.SetupTimes(levelInfo.medalTimes);
		}
	}

	private void ToggleLeaderboard()
	{
		if (_LeaderboardMenu.IsShowing)
		{
			_LeaderboardMenu.Hide();
		}
		else
		{
			_LeaderboardMenu.Show();
		}
	}

	private void HideLevelList()
	{
		if (_LeaderboardMenu != null && _LeaderboardMenu.IsShowing)
		{
			_LeaderboardMenu.Hide();
		}

		SetObjectActive(_LevelDetails, false);
		ClearLevelItems();
	}

	private void ClearLevelItems()
	{
		if (_LevelListGenerator != null)
		{
			_LevelListGenerator.ClearPreviousItems();
		}

		_LevelItems.Clear();
		_HighlightedLevelItem = null;
		_FirstLevelItem = null;
		selectedMenuItem = null;
	}

	private static void SetObjectActive(GameObject go, bool isActive)
	{
		if (go != null)
		{
			go.SetActive(isActive);
		}
	}

	/// <summary>
	/// A level that is locked or not in this version of the game cannot be played.
	/// </summary>
	private void StartChallengeLevel()
	{
		ChallengeLevelStoredData levelInfo = ChallengeLevelManager.CurrentLevelInformation;
		if (_HighlightedLevelItem == null || levelInfo.locked || !DemoManager.IsItemAllowedInCurrentGameType(levelInfo.allowedGameVersions))
		{
			return;
		}

		_IsLoading = true;

		SingletonBase<SFXManager>.Instance.PlaySound("SFX_UISelectOption", 1f, false);
		SingletonBase<TransitionEffectScreen>.Instance.FadeOut(FadeOutComplete);

		base.ContinueToNextScreen();
	}

	private void FadeOutComplete()
	{
		stateManager.ChangeState<ChallengePreGameState>();
	}
}
