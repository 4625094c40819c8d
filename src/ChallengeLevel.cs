/*
 * Level that registers itself as the active challenge level before the base Level Awake runs.
 */
using UnityEngine;

public class ChallengeLevel : Level
{
	public Transform StartPoint;

	protected override void Awake()
	{
		SingletonBase<LevelManager>.Instance.SetActiveChallengeLevel( this );

		// execute parent Level Awake
		base.Awake();
	}
}
