/*
 * Pushes registered player colliders along the object's up axis while they overlap the trigger.
 * Colliders are mapped to their player's physics controller as players are added, and the map is
 * emptied when a match loads; anything not in the map is ignored. On entry, burst mode gives one
 * head impulse and otherwise a force is added; every stay step adds a force scaled by frame time.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pushes players along the area's up direction, once per player per physics step even if several
/// of its colliders overlap.
/// </summary>
public class ForceArea : MonoBehaviour
{
	public bool IsBurstForce;

	public float ForceAmount;

	private Dictionary<Collider, PlayerPhysicsController> possiblePlayerColliders = new Dictionary<Collider, PlayerPhysicsController>();

	private List<PlayerPhysicsController> playersAffectedThisFrame;

	private void Start()
	{
		PreGameState.OnLoadedMatch += OnMatchLoaded;
		PlayerManager.PlayerAdded += PlayerAdded;
		playersAffectedThisFrame = new List<PlayerPhysicsController>();
	}

	private void OnDestroy()
	{
		PreGameState.OnLoadedMatch -= OnMatchLoaded;
		PlayerManager.PlayerAdded -= PlayerAdded;
	}

	private void OnMatchLoaded()
	{
		possiblePlayerColliders.Clear();
	}

	private void PlayerAdded(Player player)
	{
		foreach (Collider playerCollider in player.PlayerColliders)
		{
			// Dictionary.Add throws if a collider is already registered, so each collider can be
			// added only once between match loads.
			possiblePlayerColliders.Add(playerCollider, player.PhysicsController);
		}
	}

	private void FixedUpdate()
	{
		// Reset each physics step; enter and stay both record the player so the second collider in
		// a step is skipped.
		playersAffectedThisFrame.Clear();
	}

	private void OnTriggerEnter(Collider collider)
	{
		if (ShouldSkipCollider(collider))
		{
			return;
		}
		playersAffectedThisFrame.Add(possiblePlayerColliders[collider]);
		if (IsBurstForce)
		{
			ApplyBurst(possiblePlayerColliders[collider]);
		}
		else
		{
			ApplyConstantForce(possiblePlayerColliders[collider]);
		}
	}

	private void OnTriggerStay(Collider collider)
	{
		// Stay uses the continuous force in both modes, so a burst area keeps pushing while the
		// player remains inside.
		if (!ShouldSkipCollider(collider))
		{
			playersAffectedThisFrame.Add(possiblePlayerColliders[collider]);
			ApplyConstantForce(possiblePlayerColliders[collider]);
		}
	}

	private bool ShouldSkipCollider(Collider collider)
	{
		return !possiblePlayerColliders.ContainsKey(collider) || playersAffectedThisFrame.Contains(possiblePlayerColliders[collider]);
	}

	private void ApplyBurst(PlayerPhysicsController playerPhysicsController)
	{
		if (playerPhysicsController != null)
		{
			playerPhysicsController.AddImpulseToHead(base.transform.up * ForceAmount);
		}
	}

	private void ApplyConstantForce(PlayerPhysicsController playerPhysicsController)
	{
		if (playerPhysicsController != null)
		{
			// For example, ForceAmount 100, deltaTime 0.02 and a TimeOffsetForForce of 1 give a
			// force of 2 along up for this step.
			playerPhysicsController.AddForceToAllRigidbodies(base.transform.up * (ForceAmount * Time.deltaTime * SingletonBase<TimeController>.Instance.TimeOffsetForForce));
		}
	}

	private void OnDrawGizmos()
	{
		Gizmos.DrawRay(base.transform.position, base.transform.up);
	}
}
