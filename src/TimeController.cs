using System.Collections;
using UnityEngine;

/// <summary>
/// Owns the game's time scale: normal speed, the slow motion of a heart hit, and the physics step
/// that goes with the scale.
/// </summary>
public class TimeController : SingletonBase<TimeController>
{
	/// <summary>
	/// Physics step at normal speed; the step shrinks with the time scale so slow motion stays
	/// smooth.
	/// </summary>
	[SerializeField]
	private float _DefaultFixedTimeStep = 0.02f;

	[SerializeField]
	private float _SlowMotionTimeScale = 0.25f;

	/// <summary>
	/// Length of the slow motion in real seconds.
	/// </summary>
	[SerializeField]
	private float _SlowMotionDuration = 1f;

	/// <summary>
	/// Factor for forces applied every frame, so that with the frame time scaled down they still
	/// push as hard per real second.
	/// </summary>
	public float TimeOffsetForForce
	{
		get { return 1f / Time.timeScale; }
	}

	/// <summary>
	/// Sets the physics step to match the current time scale.
	/// </summary>
	public void SetTimeStep()
	{
		Time.fixedDeltaTime = _DefaultFixedTimeStep * Time.timeScale;
	}

	public void SetTimeScale(float timeScale)
	{
		Time.timeScale = timeScale;
		SetTimeStep();
	}

	/// <summary>
	/// Slows the game down for a moment, if the options allow slow motion; a new hit during the
	/// slow motion starts it over.
	/// </summary>
	public void SlowDownTime()
	{
		if (!GameOptions.AllowSlowMo)
		{
			return;
		}

		StopCoroutine("CRSlowDownTime");
		StartCoroutine("CRSlowDownTime");
	}

	private IEnumerator CRSlowDownTime()
	{
		SingletonBase<SFXManager>.Instance.PlayBattleCry();
		SetTimeScale(_SlowMotionTimeScale);

		// Waited in game time, so a pause during the slow motion does not end it.
		yield return new WaitForSeconds(_SlowMotionDuration * _SlowMotionTimeScale);

		SetTimeScale(1f);
	}
}
