/*
 * Prepares a challenge run before play begins. Enter resets the challenge game and sets up ghosts.
 * It then fixes the camera size, picks the music and starts two coroutines: one unloads the
 * current level and requests the next, and one clears camera zones at end of frame. From there the
 * flow runs by callbacks: the level loader calls LevelFinishedLoading, which registers the level
 * and starts SetupChallengeLevel. That starts a fade-in whose completion starts the countdown, and
 * the countdown's completion switches to ChallengePlayScreen. So the countdown waits for the fade,
 * while spawning and piece activation happen 0.15 seconds after the fade begins.
 */
using System;
using System.Collections;

using UnityEngine;

public class ChallengePreGameState : BaseScreen
{
	[SerializeField]
	private GameObject _CountdownParent;

	[SerializeField]
	private ChallengeLevelSelect _LevelSelect;

	[SerializeField]
	private ChallengeCountdown _CountdownController;

	[SerializeField]
	private GhostPlayerManager _GhostPlayerManager;

	public override void Enter()
	{
		TargetFrameRateController.SetToPlatformVSync();
		base.Enter();
		_CountdownParent.SetActive (true);

		SingletonBase<GameResetter>.Instance.ResetChallengeGame();

		_LevelSelect.AllowResetOfScreen = true;

		_GhostPlayerManager.Init();

		// When ghosts are allowed, existing ghosts are removed right after Init;
		// SetupChallengeLevel reloads the replay once the new level is in place.
		if (GameOptions.AllowGhosts)
		{
			_GhostPlayerManager.RemoveGhosts();
		}

		SetCameraSize(12f);
		StartCoroutine(StartLevelLoad());
		StartCoroutine(ClearCameraZones());

		ChangeMusicPlaylist();
	}

	private void ChangeMusicPlaylist()
	{
		// Obstacles is the default, so any challenge type other than Target gets the obstacle
		// playlist.
		var playlist = MusicPlaylistType.Obstacles;

		switch(ChallengeLevelManager.CurrentChallengeType)
		{
		case ChallengeModeType.Obstacle:
			playlist = MusicPlaylistType.Obstacles;
			break;
		case ChallengeModeType.Target:
			playlist = MusicPlaylistType.Targets;
			break;
		}

		SingletonBase<MusicPlayer>.Instance.StartPlaylist(playlist);
	}

	private IEnumerator StartLevelLoad()
	{
		ChallengeLevelManager.DestroyCurrentLevel();
		// The new level is requested only after the frame in which the current level was destroyed
		// has ended.
		yield return new WaitForEndOfFrame();

		ChallengeLevelStoredData currentLevelInfo = ChallengeLevelManager.CurrentLevelInformation;
		// The stored world category is passed reduced by one, so a stored value of 1 is sent as 0.
		SingletonBase<LevelLoader>.Instance.LoadLevel(new Tuple<string, int>(currentLevelInfo.systemName, currentLevelInfo.worldCategory - 1), LevelFinishedLoading);
	}
			
	private void LevelFinishedLoading(Level levelLoaded)
	{
		ChallengeLevelManager.SetCurrentLevel((ChallengeLevel)levelLoaded);
		StartCoroutine(SetupChallengeLevel());
	}

	private IEnumerator SetupChallengeLevel()
	{
		_CountdownController.Reset();
		SingletonBase<TransitionEffectScreen>.Instance.FadeIn(FadeInComplete);
		
		//Need a little delay at the start to make sure the fade effect isn't cut off by the load
		yield return new WaitForSeconds(0.15f);

		if (GameOptions.AllowGhosts)
		{
			Debug.Log("*ChallengePreGameState* - checking ghosts");
			_GhostPlayerManager.ReplayReset();
			_GhostPlayerManager.LoadReplay();
		}

		SetupSpawnPosition();
		PlayerSettingsContainer.ResetCostumesIfNotInDemo();
		PlayerManager.SpawnDefaultPlayer();

		// The camera snap waits for the end of the frame, after this frame's spawn and setup have
		// run.
		StartCoroutine(CRDelayedSnapToDestination());

		ActivatePieces();
	}

	private static IEnumerator CRDelayedSnapToDestination()
	{
		yield return new WaitForEndOfFrame();
		SingletonBase<CameraController>.Instance.SnapToDestination();
	}

	private void ActivatePieces()
	{
		// Passing true includes pieces on inactive child objects, so they are enabled as well.
		var pieces = ChallengeLevelManager.CurrentLevel.GetComponentsInChildren<MovingPiece>(true);
		foreach(var piece in pieces)
		{
			piece.enabled = true;
		}
	}

	private void SetupSpawnPosition()
	{
		var playerSpawn = ChallengeLevelManager.CurrentLevel.StartPoint.gameObject;
		if(playerSpawn != null)
		{
			PlayerManager.SetSpawnPosition(playerSpawn);
		}
	}
			
	private void FadeInComplete()
	{
		StartCountdown();
	}

	// The clear camera zones function being called in Challenge Scene # from the level loader can often interphere with the transition when fading in the level. So, clear camera zones will only run after a change in state from Main to Pregame.
	private IEnumerator ClearCameraZones()
	{
		yield return new WaitForEndOfFrame();
		SingletonBase<CameraController>.Instance.ClearAllCameraZones ();
	}

	private void StartCountdown()
	{
		_CountdownController.StartCountdown(CountdownFinished);
	}

	private void SetCameraSize(float cameraSize)
	{
		Camera.main.orthographicSize = cameraSize;
	}

	private void CountdownFinished()
	{
		StartGame();
	}
	
	private void StartGame()
	{
		stateManager.ChangeState<ChallengePlayScreen>();
	}
}
