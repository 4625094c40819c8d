using UnityEngine;

/// <summary>
/// One body part of a player; reports entering and leaving DampingArea triggers to the controller
/// found in its parents.
/// </summary>
public class PlayerPhysicsSection : MonoBehaviour
{
	private PlayerPhysicsController _PhysicsController;
	
	private void Awake()
	{		
		_PhysicsController = NGUITools.FindInParents<PlayerPhysicsController>( gameObject );
	}
	
	public bool IsInDampingArea {
		get { return _IsInDampingArea; }
	}
	
	private bool _IsInDampingArea = false;
	public void OnTriggerEnter( Collider collider )
	{
		DampingArea dampingArea;
		if ( TryGetDampingArea( collider, out dampingArea ) )
		{
			// The flag is set before the controller is told, since the controller counts flags to
			// size the damping.
			_IsInDampingArea = true;
			_PhysicsController.PhysicsSectionEnter( dampingArea );
		}
	}
	
	public void OnTriggerExit( Collider collider )
	{
		DampingArea dampingArea;
		if ( TryGetDampingArea( collider, out dampingArea ) )
		{		
			// A single flag per section, so leaving one of two overlapping areas clears it while
			// the other still holds.
			_IsInDampingArea = false;
			_PhysicsController.PhysicsSectionExit( dampingArea );
		}
	}
	
	private bool TryGetDampingArea(Collider collider, out DampingArea dampingArea)
	{
		dampingArea = collider.gameObject.GetComponent<DampingArea>();
		return dampingArea != null;
	}
}
