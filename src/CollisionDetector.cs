using UnityEngine;

/**
 * CollisionDetector is responsible for doing collision detection on each player. The Player.cs class
 * will use references to CollisionDetector to determine the logic for collision detection between players
 * and objects.
 * 
 * Level objects are detected with both spear parts and body rigidbody parts by listening to this CollisionDetector
 * class through the IObjectTriggerListener interface. These events are then decided and delegated in the Player.cs
 * class to determine the logic for the event.
 */
public class CollisionDetector : MonoBehaviour
{
	private const string BodyTag = "Body";

	public Player playerReference;
	private bool isInvulnerable = false;
    private IndependentTimer invulnerabilityTimer;

    public bool IsInvulnerable { get { return isInvulnerable; } }

    private void Start()
	{
        // This timer ends the invulnerability of the player after being hit.
        invulnerabilityTimer = gameObject.AddComponent<IndependentTimer>();
        invulnerabilityTimer.TimerFinished += InvulnerabilityTimer_TimerFinished;
	}

    // Collision detection on a player. This event handles collisions with spears only.
    private void OnCollisionEnter(Collision collision)
	{
        CheckForSpearCollision(collision);
    }

    /// <summary>
    /// These are static, so the 0.25 s sound cooldown is shared by all players. Any spear contact
    /// on any player mutes clashes for everyone until it expires.
    /// </summary>
    private static bool canPlaySwordHitSFX = true;
    private static float elapsedTime = 0f;
    private static int lastCountedFrame = -1;

    private void Update()
    {
        // The shared cooldown counts once a frame, however many players run this.
        if (canPlaySwordHitSFX == false && lastCountedFrame != Time.frameCount)
        {
            lastCountedFrame = Time.frameCount;
            elapsedTime += Time.deltaTime;

            var tickTime = 0.25f;

            if (elapsedTime >= tickTime)
            {
                // Subtracting the tick instead of resetting to zero keeps any overshoot, but
                // CheckForSpearCollision resets it to zero anyway.
                elapsedTime -= tickTime;
                canPlaySwordHitSFX = true;
            }
        }
    }

    // Detect collision between two spear parts.
    void CheckForSpearCollision(Collision collision)
    {
        if (!canPlaySwordHitSFX)
            return;

        foreach (ContactPoint contact in collision.contacts)
        {
            if (contact.otherCollider.CompareTag("Spear") && contact.thisCollider.CompareTag("Spear"))
            {
                SFXManager.Instance.PlaySwordHit();
                break;
            }
        }

        // The cooldown starts after any collision, even one where no spear-to-spear contact was
        // found.
        canPlaySwordHitSFX = false;
        elapsedTime = 0;
    }

	// Unused in the current game.
	private bool CheckTag(GameObject other)
	{
		return !CompareTag(BodyTag) && other.CompareTag(BodyTag);
	}

	// If a player has been hit by a heart, set the invulnerability to true.
	public void OnGitHit()
	{
		// Each hit restarts the timer with the PlayerOptions duration, so repeated hits extend
		// invulnerability.
		invulnerabilityTimer.StartTimer(SingletonBase<PlayerOptions>.Instance.InvulnerabilityTimer);
		isInvulnerable = true;
	}

	private void InvulnerabilityTimer_TimerFinished()
	{
		isInvulnerable = false;
	}
}
