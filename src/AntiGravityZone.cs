/*
 * Switches gravity off for rigidbodies inside the trigger and back on when they leave, while
 * scrolling its own texture. For a player, every child rigidbody is switched through the root's
 * Player; other objects only have their attached rigidbody changed. When a player leaves fast
 * enough, a splash spawns at an angle taken from the zone centre to the player.
 */
using UnityEngine;

public class AntiGravityZone : MonoBehaviour
{
	public Vector2 scrollSpeed;

	private GameObject _MyCenter;

	private void Start()
	{
		_MyCenter = base.transform.gameObject;
	}

	private void Update()
	{
		if (base.renderer != null)
		{
			// The offset grows with elapsed time, so scrollSpeed is in texture units per second.
			base.renderer.material.SetTextureOffset("_MainTex", new Vector2(Time.time * scrollSpeed.x, Time.time * scrollSpeed.y));
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.IsPlayer())
		{
		}
	}

	private void OnTriggerStay(Collider other)
	{
		if (other.gameObject.IsPlayer())
		{
			Player player = other.transform.root.GetComponent<Player>();
			foreach (Rigidbody rigidbody in player.gameObject.GetComponentsInChildren<Rigidbody>())
			{
				rigidbody.useGravity = false;
			}
		}
		else if (other.attachedRigidbody != null)
		{
			other.attachedRigidbody.useGravity = false;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		Vector3 exitDirection = Vector3.zero;
		if (other.gameObject.IsPlayer())
		{
			exitDirection = _MyCenter.transform.position - other.transform.root.GetComponent<Player>().GetPlayerPosition();
		}
		exitDirection = Vector3.Normalize(-exitDirection);
		float exitAngle = Mathf.Atan2(exitDirection.y, exitDirection.x) * Mathf.Rad2Deg;
		// The angle is measured from straight up. A player leaving directly above the centre gives
		// Atan2(1,0) = 90 degrees, so the angle becomes 0; leaving to the right gives -90.
		exitAngle -= 90f;
		if (other.gameObject.IsPlayer())
		{
			Player player = other.transform.root.GetComponent<Player>();
			foreach (Rigidbody rigidbody in player.gameObject.GetComponentsInChildren<Rigidbody>())
			{
				rigidbody.useGravity = true;
			}
		}
		else if (other.attachedRigidbody != null)
		{
			other.attachedRigidbody.useGravity = true;
		}
		if (other.gameObject.IsPlayer())
		{
			Player player = other.transform.root.GetComponent<Player>();
			// A squared speed above 30 is a speed above about 5.5.
			if (player.GetAverageVelocity().sqrMagnitude > 30f)
			{
				SingletonBase<EffectController>.Instance.SpawnAntiGravitySplash(player, exitAngle);
			}
		}
	}
}
