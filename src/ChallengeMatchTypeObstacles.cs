using UnityEngine;
using System;

public class ChallengeMatchTypeObstacles : IChallengeMatchType
{
	
	public void CheckGameConditions()
	{
	}
	
	/// <summary>
	/// Throws if the scene has no ChallengeFinishLine.
	/// </summary>
	public void Initialize( System.Action onFinishReached )
	{
		// find the level's finish line and hand it the completion callback
		ChallengeFinishLine finishLine = MonoBehaviour.FindObjectOfType <ChallengeFinishLine>();
		finishLine.Initialize( onFinishReached );
	}

}
