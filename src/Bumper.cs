using System;
using UnityEngine;

/// <summary>
/// Pushes a colliding player away from the contact with a speed between MinimumBump and
/// MaximumBump.
/// </summary>
public class Bumper : MonoBehaviour
{
	public GameObject pulseParticle;

	public float MinimumBump = 10f;

	public float MaximumBump = 25f;

	public float punchScaleTime = 0.2f;

	public float punchScaleAmt = 0.1f;

	private void OnCollisionEnter(Collision collision)
	{
		Player component = collision.transform.root.gameObject.GetComponent<Player>();
		if (component == null)
		{
			return;
		}
		float num = collision.relativeVelocity.magnitude;
		if (num < MinimumBump)
		{
			num = MinimumBump;
		}
		// Slow hits are raised to MinimumBump; e.g. speed 4 becomes 10, speed 40 clamps to 25.
		Vector3 vector = Vector3.Normalize(-collision.contacts[0].normal) * num;
		vector = Vector3.ClampMagnitude(vector, MaximumBump);
		component.BumpPlayer(vector);
		SingletonBase<SFXManager>.Instance.PlaySound("SFX_BouncyBlock");
		base.transform.GetChild(0).particleSystem.Emit(1);
	}

	private void Start()
	{
		if (pulseParticle != null)
		{
			// Particle startRotation is in radians, so the z angle in degrees is converted.
			pulseParticle.GetComponent<ParticleSystem>().startRotation = (float)Math.PI / 180f * base.transform.eulerAngles.z;
		}
	}

	private void Update()
	{
	}
}
