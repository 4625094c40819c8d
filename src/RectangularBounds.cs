/*
 * Describes an axis-aligned rectangle using four marker Transforms. Each bound reads one world
 * axis from one marker. Each corner takes x from the left or right marker, y from the top or
 * bottom marker, and sets z to 0. Every value is read from the markers on each access, so moving a
 * marker moves the rectangle.
 */
using UnityEngine;

[System.Serializable]
public class RectangularBounds {

    public Transform PositionTop;
    public Transform PositionBottom;
    public Transform PositionLeft;
    public Transform PositionRight;

    public float TopBound
    {
        get { return PositionTop.position.y; }
    }
    
    public float BottomBound
    {
        get { return PositionBottom.position.y; }
    }
    
    public float LeftBound
    {
        get { return PositionLeft.position.x; }
    }
    
    public float RightBound
    {
        get { return PositionRight.position.x; }
    }
    
    public Vector3 TopLeftPosition
    {
        get 
        { 
            return new Vector3(PositionLeft.position.x, PositionTop.position.y, 0f); 
        }
    }
    
    public Vector3 TopRightPosition
    {
        get 
        { 
            return new Vector3(PositionRight.position.x, PositionTop.position.y, 0f); 
        }
    }
    
    public Vector3 BottomRightPosition
    {
        get 
        { 
            return new Vector3(PositionRight.position.x, PositionBottom.position.y, 0f); 
        }
    }
    
    public Vector3 BottomLeftPosition
    {
        get
        {
            return new Vector3(PositionLeft.position.x, PositionBottom.position.y, 0f);
        }
    }
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void DrawRectangleGizmo(Color gizmoColor)
    {
        
        // Draws the edges in the order top-left, top-right, bottom-right, bottom-left and back to
        // top-left. As a Gizmos call, it belongs in a caller's OnDrawGizmos or
        // OnDrawGizmosSelected.
        Gizmos.color = gizmoColor;
        Gizmos.DrawLine(TopLeftPosition, TopRightPosition);
        Gizmos.DrawLine(TopRightPosition, BottomRightPosition);
        Gizmos.DrawLine(BottomRightPosition, BottomLeftPosition);
        Gizmos.DrawLine(BottomLeftPosition, TopLeftPosition);
    }
}
