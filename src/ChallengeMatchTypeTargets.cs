/*
 * Challenge mode in which Initialize finds every ChallengeTargets object in the scene and
 * subscribes to each one's broken event. After each break, it checks whether all targets are
 * broken. When they are, it invokes the finish callback, then bursts confetti at the last broken
 * target and plays the final-hit sound.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class ChallengeMatchTypeTargets : IChallengeMatchType
{
	public List<ChallengeTargets> challengeTargets;

	System.Action _OnFinishedAction;
	
	public void CheckGameConditions()
	{
	}

	void TargetBroken( ChallengeTargets target )
	{
		if ( CheckTargets() )
		{
			SingletonBase<EffectController>.Instance.ExplodeConfetti( target.transform.position, ChallengeLevelManager.CurrentLevel.gameObject );
			SingletonBase<SFXManager>.Instance.PlaySound( "SFX_Target_Hit_Final" );
		}
	}
	
	bool CheckTargets()
	{
		if ( challengeTargets == null )
		{
			return false;
		}
		
		// An empty list passes this check, so a level with no targets counts as finished as soon
		// as CheckTargets runs.
		if ( challengeTargets.Any( target => !target.IsBroken ) )
		{
			return false;
		}

		if ( _OnFinishedAction != null )
		{
			_OnFinishedAction();
		}

		return true;
	}
	
	public void Initialize( System.Action onFinishedAction)
	{
		_OnFinishedAction = onFinishedAction;

		challengeTargets = new List<ChallengeTargets>( MonoBehaviour.FindObjectsOfType <ChallengeTargets>() );
		
		foreach ( ChallengeTargets target in challengeTargets )
		{
			target.TargetBrokenEvent += new ChallengeTargetEvent( TargetBroken );
		}
	}

}
