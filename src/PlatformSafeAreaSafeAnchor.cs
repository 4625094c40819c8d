using UnityEngine;
using System.Collections.Generic;

public class SafeAreaAnchor : MonoBehaviour 
{	
	[SerializeField]
	private List<AnchorInfo> _AnchorInfo;
	
	private void Awake ()
	{
		SetOffsetPosition();
	}
	
	/// <summary>
	/// Sets the offset position based off what platfrom we're on.
	/// </summary>
	private void SetOffsetPosition ()
	{
		// The first entry for the current platform sets the local position; with no match the
		// position is unchanged.
		AnchorInfo properOffsetInfo = _AnchorInfo.Find(info => PlatformController.IsItemOnPlatform(info.SafeAreaPlatform));
		if (properOffsetInfo != null) {
			transform.localPosition = properOffsetInfo.Position;
		}
	}

}

/// <summary>
/// Anchor position info.
/// Helper class for creating an inspector value.
/// </summary>
[System.Serializable]
public class AnchorInfo
{
	[EnumFlags]
	public CustomRuntimePlatforms SafeAreaPlatform;
	public Vector3 Position;
}
