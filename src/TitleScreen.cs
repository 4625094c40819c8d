/*
 * Title screen. Enter snaps the transition cover to fully shown and clears game-wide state: world,
 * challenge mode, players, colours and settings. It then loads the title background. Only once
 * that background has loaded does it fade in, start the title music, stop the scene ambience and
 * show the main menu.
 */
using UnityEngine;

public class TitleScreen : BaseMenuScreen
{	
	public GameObject talbelixLogo;
	
	public GameObject  MenuBackground;
	
	public GameObject MainMenuContainerObject;
	
	public override void InitializeState ()
	{
		base.InitializeState ();
	}
	
	public override void Enter ()
	{
		// The cover is shown at once, so the resets and the background load below happen out of
		// sight.
		SingletonBase<TransitionEffectScreen>.Instance.JumpToFadedOut();
		
		base.Enter ();
		
		LoadTitleScreen();
		
		AchievementsController.StoreStats();
		
		ResetLightBars();
	}
	
	private void ResetLightBars()
	{
	}
	
	private void LoadTitleScreen()
	{
		// Hidden until the background load callback runs, so the menu cannot be used before the
		// fade-in.
		MainMenuContainerObject.SetActive(false);
		
		SingletonBase<WorldManager>.Instance.Reset();
		SingletonBase<PlayerOptions>.Instance.IsInChallengeMode = false;
		SingletonBase<TimeController>.Instance.SetTimeStep();
		PlayerControlManager.ClearPlayerControls();
		PlayerColorContainer.ReleaseAllColors();
		PlayerSettingsContainer.ResetAllSettings();
		PlayerSettingsContainer.ResetAllPlayerCostumes();
		
		NGUITools.SetActive(talbelixLogo, true);
		MenuBackground.SetActive(false);
		
		SingletonBase<BackgroundManager>.Instance.TurnOffPreviousLevelBackground();
		SingletonBase<BackgroundManager>.Instance.LoadBackground(0, ()=> {
			// Fades in with this object's own FadeInComplete as the callback target, not an
			// Action.
			SingletonBase<TransitionEffectScreen>.Instance.FadeIn(gameObject,"FadeInComplete");
			SingletonBase<MusicPlayer>.Instance.StartPlaylist(MusicPlaylistType.TitleScreen);
			SingletonBase<MusicPlayer>.Instance.StopSceneAmbience();
					
			MainMenuContainerObject.SetActive(true);
		});
	}
	
	public override void Exit ()
	{
		NGUITools.SetActive(talbelixLogo, false);

		base.Exit ();
	}
	
	public override void UpdateState ()
	{
		
		
		base.UpdateState ();
	}
}
