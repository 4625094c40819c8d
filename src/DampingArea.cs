/*
 * Keeps one bubble particle object per active player at the area's position, and turns a player's
 * bubbles on while that player is inside the trigger. The set is built half a second after Start,
 * or rebuilt on entry if it was built empty. Entry turns emission on after a further 0.1 s; exit
 * turns it off at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DampingArea : MonoBehaviour
{
	public GameObject BubbleParticlePrefab;

	public float DampenVelocity = 99.5f;

	public float DampenAngular = 96.5f;

	private List<GameObject> bubbleParticles;

	private void Start()
	{
		StartCoroutine("DelayedBubbleInit");
	}

	private IEnumerator DelayedBubbleInit()
	{
		yield return new WaitForSeconds(0.5f);
		CreateBubbles();
	}

	private void Update()
	{
	}

	private void CreateBubbles()
	{
		bubbleParticles = new List<GameObject>();
		for (int i = 0; i < PlayerManager.ActivePlayers.Count; i++)
		{
			GameObject bubble = Object.Instantiate(BubbleParticlePrefab, base.transform.position, Quaternion.identity) as GameObject;
			bubble.particleSystem.enableEmission = false;
			bubbleParticles.Add(bubble);
		}
	}

	private void OnTriggerEnter(Collider collider)
	{
		if (!collider.gameObject.IsPlayerByTag())
		{
			return;
		}
		if (bubbleParticles != null && bubbleParticles.Count == 0)
		{
			CreateBubbles();
		}
		if (collider.gameObject.IsPlayerByTag())
		{
			Player playerFromCollider = PlayerManager.GetPlayerFromCollider(collider);
			// Bubbles are indexed by PlayerNumber - 1, so player numbers must start at 1 and not
			// exceed the active player count when the bubbles were created.
			StartCoroutine("DelayTurnOnBubbles", playerFromCollider.PlayerNumber - 1);
		}
	}

	private IEnumerator DelayTurnOnBubbles(int bubbleIndex)
	{
		yield return new WaitForSeconds(0.1f);
		// Until the delayed build finishes the list is null, so an entry in that window has no
		// visible effect.
		if (bubbleParticles != null && bubbleParticles.Count > 0)
		{
			bubbleParticles[bubbleIndex].particleSystem.enableEmission = true;
		}
	}

	private void OnTriggerExit(Collider collider)
	{
		if (bubbleParticles == null || bubbleParticles.Count == 0)
		{
			return;
		}
		if (collider.gameObject.IsPlayerByTag())
		{
			Player playerFromCollider = PlayerManager.GetPlayerFromCollider(collider);
			bubbleParticles[playerFromCollider.PlayerNumber - 1].particleSystem.enableEmission = false;
		}
	}
}
