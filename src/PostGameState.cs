/*
 * Briefly passes through the state that follows a match. Entering it resets the whole game, then
 * on the next fixed update it plays the title's animation clip and moves on to the title screen.
 */
using UnityEngine;
using System.Collections;

public class PostGameState : BaseScreen
{
	public GameTimer gameTimer;
	
	[SerializeField]
	private AnimatedChangeItemState _TitleObject;
	
	public override void Enter ()
	{
		base.Enter ();
		
		// resetters
		SingletonBase<GameResetter>.Instance.ResetFullGame();
		
		StartCoroutine(DelayTitleShow());
	}
	
	private IEnumerator DelayTitleShow()
	{
		yield return new WaitForFixedUpdate();
		
		if(_TitleObject != null) {
			// The title clip starts here, in the same step as the switch to TitleScreen.
			_TitleObject.TargetState.animation.Play(_TitleObject.ClipName);
		}
		
		stateManager.ChangeState<TitleScreen>();
	}
	
	public override void Exit ()
	{
		base.Exit ();
	}
}
