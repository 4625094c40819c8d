using UnityEngine;

/// <summary>
/// The menu after a challenge run's results: retry the level, go on to the next level of the
/// challenge type, or go back to the challenge level select. Retry and next fade out and start the
/// challenge pre-game on the level; the next level is the one after the current level in the
/// type's list, and after the last level "next" goes back to the level select.
/// </summary>
public class ChallengePostScreenMenu : BaseMenuScreen
{
	[SerializeField]
	private MenuItemBase _RetryItem;

	[SerializeField]
	private MenuItemBase _NextLevelItem;

	[SerializeField]
	private MenuItemBase _LevelSelectItem;

	[SerializeField]
	private GhostPlayerManager _GhostPlayerManager;

	/// <summary>
	/// Set once an item has been chosen, so a second press during the fade does nothing.
	/// </summary>
	private bool _IsTransitioning;

	/// <summary>
	/// The handlers are attached once, here, so entering again does not attach them twice.
	/// </summary>
	public override void InitializeState()
	{
		if (_RetryItem != null)
		{
			_RetryItem.ItemTriggeredEvent += RetryItem_ItemTriggeredEvent;
		}

		if (_NextLevelItem != null)
		{
			_NextLevelItem.ItemTriggeredEvent += NextLevelItem_ItemTriggeredEvent;
		}

		if (_LevelSelectItem != null)
		{
			_LevelSelectItem.ItemTriggeredEvent += LevelSelectItem_ItemTriggeredEvent;
		}

		base.InitializeState();
	}

	public override void Enter()
	{
		_IsTransitioning = false;
		base.Enter();
	}

	private void RetryItem_ItemTriggeredEvent(MenuItemBase item)
	{
		if (_IsTransitioning)
		{
			return;
		}

		StartLevel();
	}

	private void NextLevelItem_ItemTriggeredEvent(MenuItemBase item)
	{
		if (_IsTransitioning)
		{
			return;
		}

		ChallengeLevelStoredData nextLevel = GetNextLevel();
		if (nextLevel == null)
		{
			BackToLevelSelect();
			return;
		}

		ChallengeLevelManager.CurrentLevelInformation = nextLevel;
		StartLevel();
	}

	private void LevelSelectItem_ItemTriggeredEvent(MenuItemBase item)
	{
		if (_IsTransitioning)
		{
			return;
		}

		BackToLevelSelect();
	}

	/// <summary>
	/// The level after the current one in the current challenge type's list, or null after the
	/// last.
	/// </summary>
	private static ChallengeLevelStoredData GetNextLevel()
	{
		var levels = ChallengeLevelManager.GetLevels(ChallengeLevelManager.CurrentChallengeType);
		int currentIndex = levels.FindIndex(level => level.id == ChallengeLevelManager.GetCurrentLevelID());

		if (currentIndex < 0 || currentIndex + 1 >= levels.Count)
		{
			return null;
		}

		return levels[currentIndex + 1];
	}

	/// <summary>
	/// The pre-game resets the run and loads the current level again.
	/// </summary>
	private void StartLevel()
	{
		_IsTransitioning = true;
		SingletonBase<TransitionEffectScreen>.Instance.FadeOut(FadeOutComplete);
	}

	private void FadeOutComplete()
	{
		stateManager.ChangeState<ChallengePreGameState>();
	}

	/// <summary>
	/// The level, its ghosts and the player are removed before the menu comes back.
	/// </summary>
	private void BackToLevelSelect()
	{
		_IsTransitioning = true;

		SingletonBase<GameResetter>.Instance.ResetFullGame();

		if (_GhostPlayerManager != null)
		{
			_GhostPlayerManager.RemoveGhosts();
		}

		ChallengeLevelManager.DestroyCurrentLevel();

		stateManager.ChangeState<ChallengeLevelSelect>();
	}
}
