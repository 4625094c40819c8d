/*
 * One-shot goal trigger. The first player-tagged collider to enter plays the pickup sound, shrinks
 * the cube, shows the confetti, spawns display objects and stops the shine emitter. It then calls
 * the callback supplied through Initialize and spawns impact particles.
 */
using UnityEngine;

public class ChallengeFinishLine : MonoBehaviour
{
	ChallengePlayScreen _ChallengePlayScreen;

	public GameObject victoryConfetti;
	public GameObject CubeObject;
	public ParticleSystem ShineParticles;

	public FinishLineObjectSpawner ObjectSpawner;

	/// <summary>
	/// Set only once a player-tagged collider arrives, so non-player colliders never use up the
	/// trigger.
	/// </summary>
	bool hasBeenTriggered = false;

	System.Action _OnFinishReached;

	public void Initialize( System.Action finishReached )
	{
		_OnFinishReached = finishReached;
	}

	void Awake()
	{
	}

	void Update()
	{
	}

	void OnTriggerEnter( Collider other )
	{
		if ( hasBeenTriggered )
		{
			return;
		}

		PlayerReachedGoal( other );
	}

	void PlayerReachedGoal( Collider other )
	{
		if ( !other.gameObject.IsPlayerByTag() )
		{
			return;
		}

		hasBeenTriggered = true;
		
		StartEffects();

		if ( other.gameObject.IsPlayerByTag() )
		{
			// player hit it!
			LevelFinished();
		}

		SingletonBase<EffectController>.Instance.SpawnImpactParticles( transform.position );
	}

	void StartEffects()
	{
		SingletonBase<SFXManager>.Instance.PlaySound( "SFX_Obstacle_CubeGet" );

		ScaleAwayObjects( CubeObject );

		// enable confetti
		SetConfettiState( true );

		// spawn display objects
		ObjectSpawner.Spawn();

		// Stops new shine particles from being emitted; particles already alive finish their
		// lifetime.
		ShineParticles.enableEmission = false;
	}

	void LevelFinished()
	{
		// inform rest of challenge system
		if ( _OnFinishReached != null )
		{
			_OnFinishReached();
		}
	}

	// does a scale away for all objects in scaleTargets
	void ScaleAwayObjects( params GameObject[] scaleTargets )
	{
		// Each target shrinks to zero scale over half a second with an exponential ease-out.
		foreach ( GameObject scaleObject in scaleTargets )
		{
			iTween.ScaleTo( scaleObject, iTween.Hash(
				"scale", Vector3.zero,
				"time", 0.5f,
				"easetype", iTween.EaseType.easeOutExpo
				) );
		}
	}

	void SetConfettiState( bool isEnabled )
	{
		if ( victoryConfetti == null )
		{
			return;
		}

		victoryConfetti.SetActive( isEnabled );
	}
}
