/*
 * Makes a player's heart beat by looping four scale tweens, and slows time when an opposing spear
 * hits it. The tweens sit in a linked list; each one's oncomplete calls HeartTweenFinished, which
 * steps to the next node (wrapping to the first) and plays it. A spear hit counts only when a
 * match type exists and allows it, and in team mode only when it comes from another team. An
 * accepted hit starts a 2.5 s cooldown that Update counts down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Heart : MonoBehaviour
{
	private float elapsedTime;

	[SerializeField]
	private float _scaleModifierSmall = 0.9f;

	private float _scaleModifierLarge = 1.2f;

	private bool canBeTriggered = true;

	private float delayTime = 2.5f;

	private Vector3 originalScale;

	private LinkedList<Hashtable> _HeartScaleTweens = new LinkedList<Hashtable>();

	private LinkedListNode<Hashtable> _CurrentTweenNode;

	private Player me;

	private void Start()
	{
		originalScale = base.transform.localScale;
		// Only the first grow has a delay, so each cycle starts after a random 0.33–0.36 s pause.
		// One cycle lasts 0.22 + 0.12 + 0.22 + 0.22 = 0.78 s plus that pause.
		Hashtable firstGrow = iTween.Hash("scale", originalScale * _scaleModifierLarge, "time", 0.22f, "easetype", iTween.EaseType.easeInSine, "delay", GetRandomDelay(), "oncomplete", "HeartTweenFinished");
		Hashtable firstShrink = iTween.Hash("scale", originalScale * _scaleModifierSmall, "time", 0.12f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "HeartTweenFinished");
		Hashtable secondGrow = iTween.Hash("scale", originalScale * _scaleModifierLarge, "time", 0.22f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "HeartTweenFinished");
		Hashtable secondShrink = iTween.Hash("scale", originalScale * _scaleModifierSmall, "time", 0.22f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "HeartTweenFinished");
		_HeartScaleTweens.AddFirst(firstGrow);
		_HeartScaleTweens.AddLast(firstShrink);
		_HeartScaleTweens.AddLast(secondGrow);
		_HeartScaleTweens.AddLast(secondShrink);
		_CurrentTweenNode = _HeartScaleTweens.First;
		PlayHeartTween();
		me = base.transform.root.GetComponent<Player>();
	}

	private void OnEnable()
	{
		// On the first enable OnEnable runs before Start, when no node is set, so nothing plays.
		// On later enables it restarts the current tween where the loop stopped.
		iTween.Stop(base.gameObject);
		PlayHeartTween();
	}

	private void PlayHeartTween()
	{
		if (_CurrentTweenNode != null)
		{
			iTween.ScaleTo(base.gameObject, _CurrentTweenNode.Value);
		}
	}

	private void HeartTweenFinished()
	{
		_CurrentTweenNode = CircularLinkedList.NextOrFirst(_CurrentTweenNode);
		PlayHeartTween();
	}

	private float GetRandomDelay()
	{
		return Random.Range(0.33f, 0.36f);
	}

	private void Update()
	{
		if (!canBeTriggered)
		{
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= delayTime)
			{
				elapsedTime = 0f;
				canBeTriggered = true;
			}
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (!other.CompareTag("Spear") || !canBeTriggered)
		{
			return;
		}
		if (MatchTypeController.CurrentMatchType == null)
		{
			return;
		}
		if (!MatchTypeController.CurrentMatchType.OnHeartSlowDown(PlayerManager.GetPlayerFromCollider(other), me))
		{
			return;
		}
		if (PlayerSettingsContainer.IsInTeamMode)
		{
			Player playerFromCollider = PlayerManager.GetPlayerFromCollider(other);
			if (!PlayerSettingsContainer.AreSameTeam(playerFromCollider, me))
			{
				SingletonBase<TimeController>.Instance.SlowDownTime();
				canBeTriggered = false;
			}
		}
		else
		{
			SingletonBase<TimeController>.Instance.SlowDownTime();
			canBeTriggered = false;
		}
	}
}
