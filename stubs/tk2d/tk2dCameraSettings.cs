// Stand-in for 2D Toolkit's tk2dCameraSettings: the projection values a tk2dCamera holds.
[System.Serializable]
public class tk2dCameraSettings
{
	public float orthographicPixelsPerMeter = 100f;
	public float fieldOfView = 60f;
}
