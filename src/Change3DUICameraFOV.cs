/*
 * On Awake, chooses the first serialized entry whose platform flags include the current platform
 * and whose aspect matches the current aspect ratio. It writes that entry's field of view into the
 * attached tk2dCamera's settings. If no entry matches or no camera is attached, the camera is left
 * as it is. PlatformFieldOfView is one such entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class Change3DUICameraFOV : MonoBehaviour
{
	[SerializeField]
	private List<PlatformFieldOfView> _FieldsOfView;

	private PlatformFieldOfView _CurrentFieldOFView;
	private tk2dCamera _CurrentCamera;

	private void Awake ()
	{
		foreach (var fieldOfView in _FieldsOfView)
		{
			if (PlatformController.IsItemOnPlatform(fieldOfView.RuntimePlatform) && Aspect2D.IsSameAsCurrentAspectRatio(fieldOfView.Aspect))
			{
				_CurrentFieldOFView = fieldOfView;
				// Stopping at the first match means list order decides between entries that
				// overlap.
				break;
			}
		}

		_CurrentCamera = GetComponent<tk2dCamera>();
		if (_CurrentFieldOFView != null && _CurrentCamera != null)
		{
			_CurrentCamera.SettingsRoot.CameraSettings.fieldOfView = _CurrentFieldOFView.FieldOfView;
		}
	}
}

[System.Serializable]
public class PlatformFieldOfView
{
	[EnumFlags]
	public CustomRuntimePlatforms RuntimePlatform;
	[EnumFlags]
	public AspectRatio Aspect;
	public int FieldOfView;
}
