/*
 * Splash screen. At start the controller sprite bobs 0.05 units up and down in world space, and
 * any continue press moves to the title screen.
 */
using UnityEngine;

public class SplashScreenController : BaseMenuScreen
{
	[SerializeField]
	private GameObject controllerSprite;
	
	void Start()
	{
		iTween.MoveBy(controllerSprite, iTween.Hash("amount", new Vector3(0,0.05f,0), "time", 3f, 
							"looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeOutSine, 
							"space", Space.World) );
	}

	public override void Enter ()
	{
		base.Enter ();
	}
	
	public override void InitializeState ()
	{
		base.InitializeState ();
	}
	
	public override void UpdateState ()
	{
		if(PlayerControlManager.AnyContinueButtonPressed()) 
		{
			
			// base.UpdateState still runs in the same frame after the state change is requested.
			stateManager.ChangeState<TitleScreen>();
		}
		
		base.UpdateState ();
	}
}
