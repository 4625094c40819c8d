/*
 * Knocks a player back when they hit the bumper, and plays a sound and a one-particle burst from
 * the first child.
 */
using UnityEngine;

public class Bumper : MonoBehaviour
{
	public GameObject pulseParticle;

	public float MinimumBump = 10f;

	public float MaximumBump = 25f;

	public float punchScaleTime = 0.2f;

	public float punchScaleAmt = 0.1f;

	private void OnCollisionEnter(Collision collision)
	{
		Player player = collision.transform.root.gameObject.GetComponent<Player>();
		if (player == null)
		{
			return;
		}
		float bumpSpeed = collision.relativeVelocity.magnitude;
		if (bumpSpeed < MinimumBump)
		{
			bumpSpeed = MinimumBump;
		}
		// The speed is kept between MinimumBump and MaximumBump: with the defaults, a hit at 5
		// bumps at 10 and a hit at 40 is clamped to 25, along the reverse of the first contact
		// normal.
		Vector3 bump = Vector3.Normalize(-collision.contacts[0].normal) * bumpSpeed;
		bump = Vector3.ClampMagnitude(bump, MaximumBump);
		player.BumpPlayer(bump);
		SingletonBase<SFXManager>.Instance.PlaySound("SFX_BouncyBlock");
		base.transform.GetChild(0).particleSystem.Emit(1);
	}

	private void Start()
	{
		if (pulseParticle != null)
		{
			pulseParticle.GetComponent<ParticleSystem>().startRotation = Mathf.Deg2Rad * base.transform.eulerAngles.z;
		}
	}

	private void Update()
	{
	}
}
