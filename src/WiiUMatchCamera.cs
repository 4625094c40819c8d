/*
 * Destroys its own game object on Start, whatever disableOnStart holds.
 */
using UnityEngine;

public class WiiUMatchCamera : MonoBehaviour
{
	[SerializeField]
	private bool disableOnStart = true;

	void Start()
	{
		Destroy( gameObject );
	}
}
