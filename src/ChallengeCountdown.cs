using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The countdown before a challenge run: its CountdownObjects (e.g. 3, 2, 1, Go) play their
/// sequences one after another, each with its sound. The object set to report when complete sends
/// ReadyAnimationComplete here at the end of its last leg, which ends the countdown and calls the
/// finished action; the objects after it go on playing over the start of the run.
/// </summary>
public class ChallengeCountdown : MonoBehaviour
{
	[SerializeField]
	private CountdownObject[] _CountdownObjects;

	/// <summary>
	/// The sound played as each object begins, by index; an empty name plays nothing.
	/// </summary>
	[SerializeField]
	private string[] _CountdownSounds;

	/// <summary>
	/// Seconds between the start of one object and the start of the next.
	/// </summary>
	[SerializeField]
	private float _TimeBetweenObjects = 1f;

	private Action _OnCountdownFinished;

	/// <summary>
	/// Stops a countdown in progress and puts every object back at its start, hidden.
	/// </summary>
	public void Reset()
	{
		StopCoroutine("CRPlayCountdown");
		_OnCountdownFinished = null;

		foreach (CountdownObject countdownObject in _CountdownObjects)
		{
			countdownObject.Reset();
			countdownObject.gameObject.SetActive(false);
		}
	}

	public void StartCountdown(Action onCountdownFinished)
	{
		gameObject.SetActive(true);
		_OnCountdownFinished = onCountdownFinished;

		StopCoroutine("CRPlayCountdown");
		StartCoroutine("CRPlayCountdown");
	}

	private IEnumerator CRPlayCountdown()
	{
		for (int i = 0; i < _CountdownObjects.Length; i++)
		{
			CountdownObject countdownObject = _CountdownObjects[i];
			countdownObject.CountdownController = this;
			countdownObject.gameObject.SetActive(true);
			countdownObject.Reset();
			countdownObject.BeginSequence();

			PlayCountdownSound(i);

			yield return new WaitForSeconds(_TimeBetweenObjects);
		}
	}

	private void PlayCountdownSound(int index)
	{
		if (_CountdownSounds == null || index >= _CountdownSounds.Length || string.IsNullOrEmpty(_CountdownSounds[index]))
		{
			return;
		}

		SingletonBase<SFXManager>.Instance.PlaySound(_CountdownSounds[index], 1f);
	}

	/// <summary>
	/// Sent by the reporting CountdownObject at the end of its sequence, in place of hiding itself:
	/// it is hidden here. The action is cleared before it runs, so the countdown finishes once.
	/// </summary>
	private void ReadyAnimationComplete()
	{
		foreach (CountdownObject countdownObject in _CountdownObjects)
		{
			if (countdownObject.ReportWhenComplete)
			{
				countdownObject.gameObject.SetActive(false);
			}
		}

		Action onCountdownFinished = _OnCountdownFinished;
		_OnCountdownFinished = null;

		if (onCountdownFinished != null)
		{
			onCountdownFinished();
		}
	}
}
