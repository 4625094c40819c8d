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
		get { return _DampingAreasEntered > 0; }
	}
	
	private int _DampingAreasEntered = 0;
	public void OnTriggerEnter( Collider collider )
	{
		DampingArea dampingArea;
		if ( TryGetDampingArea( collider, out dampingArea ) )
		{
			// The count is raised before the controller is told, since the controller counts
			// sections in an area to size the damping.
			_DampingAreasEntered++;
			_PhysicsController.PhysicsSectionEnter( dampingArea );
		}
	}
	
	public void OnTriggerExit( Collider collider )
	{
		DampingArea dampingArea;
		if ( TryGetDampingArea( collider, out dampingArea ) )
		{		
			// Counted per area, so leaving one of two overlapping areas keeps the section in the
			// other.
			_DampingAreasEntered--;
			_PhysicsController.PhysicsSectionExit( dampingArea );
		}
	}
	
	private bool TryGetDampingArea(Collider collider, out DampingArea dampingArea)
	{
		dampingArea = collider.gameObject.GetComponent<DampingArea>();
		return dampingArea != null;
	}
}
