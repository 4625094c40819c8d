/*
 * Serializable pair of an Animation component and the clip to play on it.
 */
using UnityEngine;
using System;

[Serializable]
public class TriggerScreenAnimation
{
	public Animation _AnimationComponent;
	
	public AnimationClip _Clip;
}
