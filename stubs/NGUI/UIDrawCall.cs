// Stand-in for NGUI's UIDrawCall: holds the dynamic material that a UITexture is drawn with; nothing is drawn.
using UnityEngine;

public class UIDrawCall
{
	public Material dynamicMaterial;
}
