// Stand-in for NGUI's UIAnchor: holds its relative offset; nothing is laid out.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset = Vector2.zero;
}
