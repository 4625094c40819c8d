using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Platform safe area relative offset.
/// </summary>
[RequireComponent(typeof(UIAnchor))]
public class PlatformSafeAreaRelativeOffset : MonoBehaviour 
{
	
	[SerializeField]
	private List<RelativeOffsetInfo> _OffsetInfo;
	
	private UIAnchor _Anchor;
	
	private void Awake ()
	{
		_Anchor = GetComponent<UIAnchor>();
		SetOffsetPosition();
	}
	
	/// <summary>
	/// Sets the offset position based off what platfrom we're on.
	/// </summary>
	private void SetOffsetPosition ()
	{
		// The first entry whose platform flags match the current platform wins, so list order sets
		// priority. With no match the anchor keeps its inspector offset.
		RelativeOffsetInfo properOffsetInfo = _OffsetInfo.Find(info => PlatformController.IsItemOnPlatform(info.SafeAreaPlatform));
		if (properOffsetInfo != null && _Anchor != null) {
			_Anchor.relativeOffset = properOffsetInfo.RelativeOffset;
		}
	}

}

/// <summary>
/// Relative offset info.
/// Helper class for creating an inspector value.
/// </summary>
[System.Serializable]
public class RelativeOffsetInfo
{
	[EnumFlags]
	public CustomRuntimePlatforms SafeAreaPlatform;
	public Vector2 RelativeOffset;
}
