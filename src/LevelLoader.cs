using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Adds a level's scene to MainScene in place of the level played before, shows its world's
/// background, and hands the level found in it to LevelManager and to the caller.
/// </summary>
public class LevelLoader : SingletonBase<LevelLoader>
{
	/// <summary>
	/// The screens; a versus level goes on to PreGameState once it is loaded.
	/// </summary>
	[SerializeField]
	private BaseStateManager _StateManager;

	/// <summary>
	/// Loads a versus level, then starts the match on it.
	/// </summary>
	public void LoadLevel(LevelMetaInformation levelInfo, Action<Level> onLevelLoaded)
	{
		LevelSelect.CurrentLevelName = levelInfo.Title;

		LoadLevel(new Tuple<string, int>(levelInfo.SceneName, levelInfo.WorldCategory - 1), level =>
			{
				_StateManager.ChangeState("PreGameState");

				if (onLevelLoaded != null)
				{
					onLevelLoaded(level);
				}
			});
	}

	/// <summary>
	/// Loads the scene named first; the number is the zero-based world, whose background is shown
	/// (background 0 is the title screen's, so world n has background n + 1).
	/// </summary>
	public void LoadLevel(Tuple<string, int> sceneAndWorld, Action<Level> onLevelLoaded)
	{
		StartCoroutine(CRLoadLevel(sceneAndWorld.Item1, sceneAndWorld.Item2, onLevelLoaded));
	}

	/// <summary>
	/// Starts the next match after a rematch or a restart: on the same level, which the world reset
	/// has put back, or on the next random level when the level was picked at random.
	/// </summary>
	public void StartNextLevel(GameTimer gameTimer)
	{
		gameTimer.Stop();

		if (RandomLevelSelector.IsUsingRandomLevelSelection)
		{
			LevelSelect.CurrentLevel = RandomLevelSelector.GetNextRandomLevel();
			LoadLevel(LevelSelect.CurrentLevel, null);
		}
		else
		{
			_StateManager.ChangeState("PreGameState");
		}
	}

	private IEnumerator CRLoadLevel(string sceneName, int worldIndex, Action<Level> onLevelLoaded)
	{
		// The level played before goes first; it is gone at the end of the frame.
		Level previousLevel = SingletonBase<LevelManager>.Instance.CurrentLevel;
		if (previousLevel != null)
		{
			Destroy(previousLevel.gameObject);
			SingletonBase<LevelManager>.Instance.CurrentLevel = null;
		}
		yield return null;

		bool isBackgroundShown = false;
		SingletonBase<BackgroundManager>.Instance.LoadBackground(worldIndex + 1, () => isBackgroundShown = true);
		while (!isBackgroundShown)
		{
			yield return null;
		}

		yield return Application.LoadLevelAdditiveAsync(sceneName);

		Level level = FindObjectOfType<Level>();
		SingletonBase<LevelManager>.Instance.CurrentLevel = level;

		if (onLevelLoaded != null)
		{
			onLevelLoaded(level);
		}
	}
}
