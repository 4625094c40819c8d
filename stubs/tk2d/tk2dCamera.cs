// Stand-in for 2D Toolkit's tk2dCamera: holds its native resolution, settings and zoom; nothing is drawn.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	public Vector2 NativeResolution = new Vector2(1920f, 1080f);
	public tk2dCameraSettings CameraSettings = new tk2dCameraSettings();
	public float ZoomFactor = 1f;

	// The camera whose settings are used: this one.
	public tk2dCamera SettingsRoot
	{
		get { return this; }
	}
}
