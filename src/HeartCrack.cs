/*
 * Plays a heart-break sequence on a set of heart sprites. It shows the broken sprite, shrinks the
 * sprites to nothing, spawns tinted crack particles, then brings the normal heart back unless its
 * player has been defeated. The owning Player is read from the root in Start, so the sequence
 * needs Start to have run first. The particle tint comes from SetHeartColor.
 */
using System;
using System.Collections;
using UnityEngine;

public class HeartCrack : MonoBehaviour
{
	[SerializeField]
	private float crackTime = 0.3f;

	[SerializeField]
	private float noHeartTime = 0.4f;

	[SerializeField]
	private float heartRespawnTime = 0.3f;

	[SerializeField]
	private tk2dSprite[] heartSprites;

	[SerializeField]
	private GameObject heartParticlePrefab;

	private Color _HeartColor;

	private Player player;

	public void SetHeartColor(Color heartColor)
	{
		_HeartColor = heartColor;
	}

	public void PlayHeartCrack()
	{
		// Unity can't start a coroutine on an inactive object, so an inactive heart skips the
		// break.
		if (base.gameObject.activeSelf)
		{
			StartCoroutine(CRHeartParticles());
		}
	}

	private IEnumerator CRHeartParticles()
	{
		SetHeartSprites("narwhal_heart_broken");
		// With the defaults, the heart shows broken for 0.3 s and is gone for 0.4 s before it
		// respawns.
		yield return new WaitForSeconds(crackTime);
		HideHeartSprites();
		SpawnCrackParticles();
		yield return new WaitForSeconds(noHeartTime);
		if (!player.IsDefeated)
		{
			RespawnHeart();
		}
	}

	private void HideHeartSprites()
	{
		foreach (tk2dSprite heartSprite in heartSprites)
		{
			heartSprite.transform.localScale = Vector3.zero;
		}
	}

	private void RespawnHeart()
	{
		// One reappear sound for the heart, however many sprites it has.
		SingletonBase<SFXManager>.Instance.PlaySound("SFX_Heart_Reappear");
		foreach (tk2dSprite heartSprite in heartSprites)
		{
			SetHeartSprite(heartSprite, "narwhal_heart");
			// Stopping an earlier respawn tween keeps two scale tweens from driving the same
			// sprite.
			iTween.StopByName(heartSprite.gameObject, "HeartScale");
			StartCoroutine(CRRespawnHeart(heartSprite));
		}
	}

	private IEnumerator CRRespawnHeart(tk2dSprite heartSprite)
	{
		// The zero scale is set after a frame-end wait, then grows to scale one with an
		// overshooting ease over heartRespawnTime.
		yield return new WaitForEndOfFrame();
		heartSprite.transform.localScale = Vector3.zero;
		Hashtable args = iTween.Hash("scale", Vector3.one, "time", heartRespawnTime, "easetype", iTween.EaseType.easeOutBack, "name", "HeartScale");
		iTween.ScaleTo(heartSprite.gameObject, args);
	}

	private void Start()
	{
		player = base.transform.root.GetComponent<Player>();
	}

	private void SpawnCrackParticles()
	{
		// Facing left puts the particles at z +5; otherwise they go at z -5.
		Vector3 spawnOffset = (!player.IsFacingLeft) ? new Vector3(0f, 0f, -5f) : new Vector3(0f, 0f, 5f);
		GameObject crackParticles = UnityEngine.Object.Instantiate(heartParticlePrefab, base.transform.position + spawnOffset, Quaternion.identity) as GameObject;
		crackParticles.transform.rotation = base.transform.rotation;
		foreach (ParticleSystem particleSystem in crackParticles.GetComponentsInChildren<ParticleSystem>())
		{
			particleSystem.startColor = _HeartColor;
		}
	}

	private void SetHeartSprites(string newSpriteName)
	{
		foreach (tk2dSprite heartSprite in heartSprites)
		{
			SetHeartSprite(heartSprite, newSpriteName);
		}
	}

	private static void SetHeartSprite(tk2dSprite heartSprite, string newSpriteName)
	{
		heartSprite.SetSprite(heartSprite.GetSpriteIdByName(newSpriteName));
	}
}
