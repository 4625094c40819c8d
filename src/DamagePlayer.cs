/*
 * Hazard component that hurts and knocks back players it touches, or, with damageHeartOnly set,
 * only damages nearby HeartTarget objects. Collision and trigger callbacks all funnel into
 * CheckOverlap, which gates on CanDamagePlayer, applies optional knockback, then ApplyDamage.
 * Challenge mode deals damage directly with camera shake, vibration and a time penalty; otherwise
 * the current match type decides the outcome and the player becomes invulnerable.
 */
using UnityEngine;


[RequireComponent(typeof(Collider))]
public class DamagePlayer : MonoBehaviour {
	
    public float KnockBackAmount = 18f;

	public bool isSelfDestructing = false;
	public bool canBeDisabled = false;
	public int howMuchDamage = 0;

	public bool damageHeartOnly = false;
	
	public ChallengePlayScreen ChallengePlayScreenReference { get; set; }
	
	public bool IsSelfDestructing {
		get {
			return isSelfDestructing;
		}
		set {
			isSelfDestructing = value;
		}

	}
	
	public bool CanBeDisabled {
		get {
			return canBeDisabled;
		}
		set {
			canBeDisabled = value;
		}
	}

	public bool KnockBack = false;
	public bool KnockBackZeroVelocity = false;

	public int TimePenalty;

	private void Update() {
        HeartOverlapCheck();

    }

	/// <summary>
	/// Runs every frame from Update, and also from CheckOverlap, so a heart inside the 0.2 radius
	/// sphere receives ProjectileHit on each frame it stays overlapped.
	/// </summary>
	private void HeartOverlapCheck() {
        if(!damageHeartOnly) {
            return;
        }
        
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, 0.2f);
			
		foreach(Collider coll in hitColliders){
			if(HasHeartTarget(coll)) {
				coll.SendMessage("ProjectileHit", howMuchDamage);
			}
		}
	}

	private static bool HasHeartTarget(Collider hitCollider) {
		return hitCollider.GetComponent<HeartTarget>() != null;
	}

	private void CheckOverlap(Collider collider, Collision collision) {

		
		if (DoesCollisionHavePlayer(collider)) {
			Player player = PlayerManager.GetPlayerFromCollider (collider);

            if (CanDamagePlayer(player)) {
				SolveKnockbacks(collider, collision, player);

				if (player.IsInvulnerable && howMuchDamage >= 0)
					return;

				ApplyDamage(collision, player);
			}
		} else {

			HeartOverlapCheck();
		}
	}

    /// <summary>
    /// Negative howMuchDamage passes even when the player is invulnerable; otherwise invulnerable
    /// players are skipped. Either way the hazard delay controller must also allow the hit.
    /// </summary>
    private bool CanDamagePlayer(Player player) {
        return player != null &&
            (!player.IsInvulnerable && howMuchDamage >= 0
            || howMuchDamage < 0)
            && CanPlayerHitHazard(player);
    }

    private bool CanPlayerHitHazard(Player player) {
        PlayerHazardDelayController controller = player.GetComponent<PlayerHazardDelayController>();
        if (controller != null) {
            return controller.CanPlayerHitHazard();
        }
        // A player with no PlayerHazardDelayController can never be hit.
        return false;
    }

    private bool DoesCollisionHavePlayer(Collider collider) {
		return !damageHeartOnly && collider.gameObject.IsPlayerByTag();
	}

	private void SolveKnockbacks(Collider collider, Collision collision, Player player) {

		if (KnockBack) {
			Vector3 pushVector = GetPushVector(collider, collision);
			
			AddImpulseToRigidBodies(player, pushVector);
		}
	}

	/// <summary>
	/// For a collision the push follows the reversed normal of the first contact. For a trigger,
	/// which passes null, it points from this hazard to the collider, e.g. KnockBackAmount 18 and
	/// an offset of (3,0,4) give (10.8,0,14.4).
	/// </summary>
	private Vector3 GetPushVector(Collider collider, Collision collision) {
		Vector3 pushVector;
		
		
		if (collision != null) {
			var contactPoint = collision.contacts[0];
			
			var contactNormal = Vector3.Normalize(-contactPoint.normal);			
			
			pushVector = contactNormal * KnockBackAmount;
			
		} else {
			pushVector = Vector3.Normalize(collider.transform.position - transform.position) * KnockBackAmount;
		}
		return pushVector;
	}

	private void AddImpulseToRigidBodies(Player player, Vector3 pushVector) {
		
		// Clearing velocities first means the player's speed after the hit comes from the impulse
		// alone.
		if (KnockBackZeroVelocity) {
			player.SetAllRigidbodyLinearVelocities (Vector3.zero);
		}

		player.AddImpulseToAllRigidbodies (pushVector);
	}

	private void ApplyDamage(Collision collision, Player player) {
		if (SingletonBase<PlayerOptions>.Instance.IsInChallengeMode) {
			TryGetChallengePlayScreen();

			// Trigger hits have no contact point, so the player's own position is used.
			if (collision == null) {
				player.TakeDamage(player.GetPlayerPosition(), howMuchDamage, true);
			} else {
				player.TakeDamage(collision.contacts [0].point, howMuchDamage, true);
			}
			
			SingletonBase<CameraController>.Instance.Shake (0.7f);

			player.SetControllerVibrate(0.3f, 0.7f, 0.3f);
			
			if(TimePenalty > 0) {
				ChallengePlayScreenReference.PenaltyHit(TimePenalty, player.GetPlayerPosition());
			}
			
		} else {
			MatchTypeController.CurrentMatchType.OnPlayerHitHazard(player);
			player.StartInvulnerablilityTimer();

		}
	}

	private void TryGetChallengePlayScreen()
	{
		if (ChallengePlayScreenReference == null) {
			ChallengePlayScreenReference = FindObjectOfType<ChallengePlayScreen>();
		}
	}

	private void OnCollisionEnter(Collision collision) {
		CheckOverlap (collision.collider, collision);
	}

	private void OnTriggerEnter(Collider collider) {
		CheckOverlap (collider, null);
	}

	/// <summary>
	/// Fires every physics step while touching, so knockback and damage repeat as long as
	/// CanDamagePlayer keeps allowing them.
	/// </summary>
	private void OnCollisionStay(Collision collision) {

		CheckOverlap (collision.collider, collision);
	}




}
