/*
 * Menu shown after a match. It offers rematch, level select, mode select, player select and exit.
 * The isTransitioning flag locks out every option once a rematch has begun. A rematch keeps the
 * current setup: it fades out and, when the fade completes, resets the game and loads the next
 * level. The other choices reset the full game and change state at once, except exit, which leaves
 * the reset to PostGameState. Enter pops the menu in and moves the highlight to rematch. Exit
 * restores the menu scale, resets the time scale, unpauses the scene and resets round wins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScoreScreenMenu : BaseMenuScreen
{
	
	
	[SerializeField]
	private MenuItemBase rematchItem;
	
	[SerializeField]
	private MenuItemBase levelSelectItem;
	
	[SerializeField]
	private MenuItemBase modeSelectItem;
	
	[SerializeField]
	private MenuItemBase playerSelectItem;
	
	[SerializeField]
	private MenuItemBase exitItem;
	
	[SerializeField]
	private GameTimer gameTimer;
	
	[SerializeField]
	private GameObject MenuBackground;
	
	[SerializeField]
	protected GameObject menuContainer;
	
	[SerializeField]
	protected GameObject title;
	
	private Vector3 initialScale;

	protected bool isTransitioning;
	
	public override void InitializeState()
	{
		// Each handler is attached only when its item is assigned, so any of the menu items may be
		// left empty.
		if(levelSelectItem != null)
		{
			levelSelectItem.ItemTriggeredEvent += LevelSelect_ItemTriggeredEvent;
		}
		
		if(modeSelectItem != null)
		{
			modeSelectItem.ItemTriggeredEvent += ModeSelect_ItemTriggeredEvent;
		}
		
		if(exitItem != null)
		{
			exitItem.ItemTriggeredEvent += ExitItem_ItemTriggeredEvent;
		}
		
		if(playerSelectItem != null)
		{
			playerSelectItem.ItemTriggeredEvent += PlayerSelectItemTriggered;
		}
		
		if(rematchItem != null)
		{
			rematchItem.ItemTriggeredEvent += Rematch_ItemTriggeredEvent;
		}
		base.InitializeState();
	}
	
	protected virtual void ExitItem_ItemTriggeredEvent(MenuItemBase item){
 
		if (isTransitioning) 
			return;	

		// Exit skips the reset here because PostGameState.Enter calls ResetFullGame.
		stateManager.ChangeState<PostGameState>();
	}
	
	protected virtual void Rematch_ItemTriggeredEvent(MenuItemBase item)
	{
		if(isTransitioning)
			return;
		
		// Set before the fade starts, so further presses of any item are ignored until Enter or
		// Exit clears the flag.
		isTransitioning = true;
		
		SingletonBase<MusicPlayer>.Instance.SwitchToNextSong();
		
		SingletonBase<TransitionEffectScreen>.Instance.FadeOut(FadeOutComplete);
		
		// Hides the menu and title at once while the fade runs.
		title.SetActive(false);
		menuContainer.SetActive(false);
	}
	
	protected virtual void FadeOutComplete()
	{
		SingletonBase<GameResetter>.Instance.Reset();

		// Loading waits for the fade-out callback, so the level change happens behind a fully
		// covered screen.
		SingletonBase<LevelLoader>.Instance.StartNextLevel(gameTimer);
	}
	
	protected virtual void ModeSelect_ItemTriggeredEvent(MenuItemBase item){
		
		if (isTransitioning) 
			return;	
		
		SingletonBase<GameResetter>.Instance.ResetFullGame();

		stateManager.ChangeState<ModeSelect>();
	}
	
	protected virtual void LevelSelect_ItemTriggeredEvent(MenuItemBase item){
		
		if (isTransitioning) 
			return;	
		
		SingletonBase<GameResetter>.Instance.ResetFullGame();

		stateManager.ChangeState<LevelSelect>();
	}

	protected virtual void PlayerSelectItemTriggered(MenuItemBase item)
	{
		if (isTransitioning) 
			return;	
		
		SingletonBase<GameResetter>.Instance.ResetFullGame();
		
		stateManager.ChangeState<PlayerSelect>();
	}

	public override void Enter()
	{
		base.Enter();
		
		isTransitioning = false;

		StartCoroutine(WaitToHighlight());

		// Read before ScaleFrom below, which sets the scale to 0.2 times this value and tweens it
		// back. If read after the tween, it would store the shrunken scale.
		initialScale = menuContainer.transform.localScale;
		
		menuContainer.SetActive(true);
		title.SetActive(true);
		
		iTween.ScaleFrom(menuContainer, iTween.Hash("scale", menuContainer.transform.localScale * 0.2f, 
				"time", 0.25f, "easetype", iTween.EaseType.linear));
	}

	private IEnumerator WaitToHighlight()
	{
		yield return new WaitForEndOfFrame();
		
		// Waits one frame before moving the highlight. This needs SelectedMenuItem and rematchItem
		// to be assigned by then.
		SelectedMenuItem.Unhighlight();
		SelectedMenuItem = rematchItem;
		SelectedMenuItem.Highlight();
	}

	public override void Exit ()
	{
		isTransitioning = false;
		
		// Puts back the scale stored at Enter in case the state is left while the pop-in tween is
		// still running.
		menuContainer.transform.localScale = initialScale;

		SingletonBase<TimeController>.Instance.SetTimeScale(1f);

		base.Exit ();
		
		SetPausedItems(false);

		RoundWinController.Reset();
	}

	private void SetPausedItems(bool pauseState)
	{
		// Every IPausable found is told it is unpaused. Nothing is done when the search returns
		// null.
		IPausable[] pausableObjects = FindE.FindObjectsOfInterface<IPausable>(this);
		
		if (pausableObjects != null)
		{
			foreach (IPausable pausable in pausableObjects)
			{
				pausable.OnPause(pauseState);
			}
		}
	}
}
