/*
 * Trigger box that registers itself with the CameraController on the main camera while a
 * player-tagged collider is inside it, and unregisters when that collider leaves. The controller
 * picks the registered zone with the highest priority. It then uses zoomAmount, or overwrites it
 * with a box-fitted zoom when zoomToBoxSize is set, and moves toward targetPosition when
 * lockCameraPosition is set.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[ExecuteInEditMode]
public class CameraZone : MonoBehaviour
{
	public bool zoomToBoxSize;
	public float zoomAmount = 40;
	public bool lockCameraPosition;
	public Transform targetPosition;
	public int priority;
	
	private CameraController cameraController;
	private bool enabledInScene;
	
	void Awake()
	{
		collider.isTrigger = true;
	}
	
	void Start()
	{
		if ( targetPosition != null )
		{
			// The controller moves toward targetPosition.position as a full 3D point, so z is
			// pinned to -100 here to give the camera a fixed depth.
			targetPosition.position = new Vector3( targetPosition.position.x, targetPosition.position.y, -100 );
		}
		
		cameraController = Camera.main.GetComponent<CameraController>();
		if ( cameraController == null )
		{
			Debug.LogError("missing camera controller");
		}
	}

	void OnTriggerEnter( Collider other )
	{
		// if the other object is the player
		if ( other.gameObject.IsPlayerByTag() == true )
		{
			cameraController.SetCameraZone( this );
		}
	}
	
	/// <summary>
	/// SetCameraZone ignores zones already in its list, so repeating this every physics step only
	/// re-adds the zone after it has been removed, for example by ClearAllCameraZones.
	/// </summary>
	void OnTriggerStay( Collider other )
	{
		// if the other object is the player
		if ( other.gameObject.IsPlayerByTag() == true )
		{
			cameraController.SetCameraZone( this );
		}
	}
	
	void OnTriggerExit( Collider other )
	{
		// if the other object is the player
		if ( other.gameObject.IsPlayerByTag() == true )
		{
			cameraController.UnsetCameraZone( this );
		}
	}
}
