/*
 * Adds a frame-time-scaled force to the attached rigidbody of each collider staying in the
 * trigger.
 */
using UnityEngine;

public class GravityZone : MonoBehaviour
{
	public Vector3 gravityForce;

	private void OnTriggerStay(Collider other)
	{
		if (other.attachedRigidbody != null)
		{
			other.attachedRigidbody.AddForce(gravityForce * Time.deltaTime);
		}
	}
}
