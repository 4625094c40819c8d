using UnityEngine;

/// <summary>
/// How far the camera may zoom in a level: the zoom factor stays between these two levels.
/// </summary>
[System.Serializable]
public class ZoomInfo
{
	[SerializeField]
	private float _MinZoomLevel = 1f;

	[SerializeField]
	private float _MaxZoomLevel = 1f;

	public float MinZoomLevel
	{
		get { return _MinZoomLevel; }
	}

	public float MaxZoomLevel
	{
		get { return _MaxZoomLevel; }
	}
}
