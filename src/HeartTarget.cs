/*
 * Handles spear hits on a player's heart target. A hit counts only when the collider is tagged
 * Spear, the cooldown has ended, a match type exists, and the parent player isn't invulnerable;
 * the match type then decides whether to accept it. An accepted hit updates stats, starts a
 * one-second cooldown on a timer added to this object, plays sound, shake, vibration and a
 * chromatic punch, and cracks the heart. SetPlayerParent must be called before any hit.
 */
using System.Collections;
using UnityEngine;

public class HeartTarget : MonoBehaviour
{
	[SerializeField]
	private tk2dSprite[] heartExpandSprites;

	[SerializeField]
	private HeartCrack heartCrack;

	private Player playerParent;

	private IndependentTimer heartTimer;

	private bool canBeTriggered = true;

	private float invulnerableLength = 1f;

	public Player PlayerParent
	{
		get
		{
			return playerParent;
		}
	}

	private void Start()
	{
		heartTimer = base.gameObject.AddComponent<IndependentTimer>();
		heartTimer.TimerFinished += HeartTimer_TimerFinished;
	}

	public void SetPlayerParent(Player parent)
	{
		playerParent = parent;
	}

	private void HeartTimer_TimerFinished()
	{
		canBeTriggered = true;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Spear") && canBeTriggered && !(MatchTypeController.CurrentMatchType == null) && !playerParent.IsInvulnerable)
		{
			Player playerFromCollider = PlayerManager.GetPlayerFromCollider(other);
			if (MatchTypeController.CurrentMatchType.OnHeartTargetHit(playerFromCollider, PlayerParent))
			{
				IncrementHeartHitStat();
				canBeTriggered = false;
				heartTimer.StartTimer(invulnerableLength);
				SingletonBase<SFXManager>.Instance.PlaySound("SFX_HitSuper");
				SingletonBase<CameraController>.Instance.Shake(0.7f);
				playerParent.SetControllerVibrate(0.3f, 0.7f, 0.3f);
				SingletonBase<PostEffectController>.Instance.PunchChromaticAberration();
				heartCrack.PlayHeartCrack();
			}
		}
	}

	private static void IncrementHeartHitStat()
	{
		if (MatchTypeController.IsCurrentMatchType(MatchType.LastManStanding))
		{
			AchievementsController.IncrementStatAchievement(StatName.HeartHit);
		}
		if (MatchTypeController.IsCurrentMatchType(MatchType.ScoreAttack))
		{
			AchievementsController.IncrementStatAchievement(StatName.PointInScoreAttack);
		}
	}

	private void PlayHeartExpandAnimation()
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		float clipLength = 0f;
		foreach (tk2dSprite sprite in heartExpandSprites)
		{
			NGUITools.SetActive(sprite.gameObject, true);
			sprite.animation.Play("HeartExpandAnimation");
			// The wait uses the clip length from the last sprite, so all sprites should share the
			// same clip.
			clipLength = sprite.animation["HeartExpandAnimation"].length;
		}
		// Cancels a pending hide, so replaying the animation restarts its wait.
		StopAllCoroutines();
		StartCoroutine(WaitForHeartAnimation(clipLength));
	}

	private IEnumerator WaitForHeartAnimation(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		foreach (tk2dSprite sprite in heartExpandSprites)
		{
			NGUITools.SetActive(sprite.gameObject, false);
		}
	}

	public void ProjectileHit(int damageAmount)
	{
		// Damage is applied to the parent player at the heart's position.
		playerParent.TakeDamage(base.transform.position, damageAmount, true);
		SingletonBase<SFXManager>.Instance.PlaySound("SFX_HitSuper");
	}
}
