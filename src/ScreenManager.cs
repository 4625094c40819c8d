/*
 * Root state manager for the screens. At start it registers every BaseScreen child, including
 * inactive ones, and boots into Bootstate. When the application resumes from pause, it reapplies
 * the stored audio volumes.
 */
using UnityEngine;

public class ScreenManager : BaseStateManager {

	protected override void Start()
	{
		if(!Application.isEditor)
			Screen.showCursor = false;
		
		// Passing true includes inactive children, so screens that start disabled are still
		// registered.
		var states = GetComponentsInChildren<BaseScreen>(true);
		SetStates(states);
		
		BootUpState();
		base.Start();
	}
	
	private void BootUpState(){
		ChangeState<Bootstate>();	
	}

	protected override void Update ()
	{
		base.Update ();
	}

	void OnApplicationPause(bool isPaused)
	{
		if (isPaused)
		{
		}
		else
		{
			Audio.ChangeAmbientSceneVolume(GameOptions.SFXVolume);
			Audio.ChangeAmbientGameVolume(GameOptions.MusicVolume);
		}
	}
}
