using UnityEngine;

/// <summary>
/// A path that carousel icons move along: a smooth curve through the nodes, first to last.
/// </summary>
public class PathRoot : MonoBehaviour
{
	[SerializeField]
	private Transform[] _PathNodes = new Transform[0];

	public Transform[] PathNodes
	{
		get { return _PathNodes; }
	}
}
