using UnityEngine;

/// <summary>
/// Turns off gravity for bodies inside and turns it back on as they leave, with a splash for fast
/// exits.
/// </summary>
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
			// Scrolls the texture by absolute time, so the offset grows without bound rather than
			// wrapping.
			base.renderer.material.SetTextureOffset("_MainTex", new Vector2(Time.time * scrollSpeed.x, Time.time * scrollSpeed.y));
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.IsPlayer())
		{
		}
	}

	/// <summary>
	/// Applied every stay frame, covering every rigidbody of a player rather than just the touching
	/// collider.
	/// </summary>
	private void OnTriggerStay(Collider other)
	{
		if (other.gameObject.IsPlayer())
		{
			Player component = other.transform.root.GetComponent<Player>();
			Rigidbody[] componentsInChildren = component.gameObject.GetComponentsInChildren<Rigidbody>();
			Rigidbody[] array = componentsInChildren;
			foreach (Rigidbody rigidbody in array)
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
		Vector3 a = Vector3.zero;
		if (other.gameObject.IsPlayer())
		{
			a = _MyCenter.transform.position - other.transform.root.GetComponent<Player>().GetPlayerPosition();
		}
		a = Vector3.Normalize(-a);
		// Exit direction from zone centre to player, as degrees with 90 subtracted; e.g. straight
		// up gives atan2 = 90, so 0.
		float num = Mathf.Atan2(a.y, a.x) * 57.29578f;
		num -= 90f;
		if (other.gameObject.IsPlayer())
		{
			Player component = other.transform.root.GetComponent<Player>();
			Rigidbody[] componentsInChildren = component.gameObject.GetComponentsInChildren<Rigidbody>();
			Rigidbody[] array = componentsInChildren;
			foreach (Rigidbody rigidbody in array)
			{
				rigidbody.useGravity = true;
			}
		}
		else if ((bool)other.attachedRigidbody)
		{
			other.attachedRigidbody.useGravity = true;
		}
		if (other.gameObject.IsPlayer())
		{
			Player component2 = other.transform.root.GetComponent<Player>();
			// Squared speed above 30 means about 5.5 units per second.
			if (component2.GetAverageVelocity().sqrMagnitude > 30f)
			{
				SingletonBase<EffectController>.Instance.SpawnAntiGravitySplash(other.transform.root.GetComponent<Player>(), num);
			}
		}
	}
}
