using UnityEngine;

/// <summary>
/// A UI label that follows a point of the game world: the point is seen through the game camera
/// and the label put where that view point lies for the UI camera, every frame.
/// </summary>
public class WorldSpaceLabel : MonoBehaviour
{
	/// <summary>
	/// The camera that draws the label; without one, the game camera (the label then sits at the
	/// point itself).
	/// </summary>
	[SerializeField]
	private Camera _UICamera;

	private Vector3 _WorldPosition;

	public void SetWorldPosition(Vector3 worldPosition)
	{
		_WorldPosition = worldPosition;
	}

	/// <summary>
	/// Moves the label over the world position now, rather than at the end of the frame.
	/// </summary>
	public void ConvertToWorldPosition()
	{
		Camera worldCamera = Camera.main;
		Camera uiCamera = _UICamera != null ? _UICamera : worldCamera;
		Vector3 viewportPosition = worldCamera.WorldToViewportPoint(_WorldPosition);
		transform.position = uiCamera.ViewportToWorldPoint(viewportPosition);
	}

	private void LateUpdate()
	{
		ConvertToWorldPosition();
	}
}
