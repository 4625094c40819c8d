// Stand-in for NGUI's UITexture: holds its material, and a draw call whose dynamic material is a copy of it; nothing is drawn.
using UnityEngine;

public class UITexture : UIWidget
{
	private Material _Material;
	private UIDrawCall _DrawCall;

	// A plain material of its own until the scene gives it one.
	public Material material
	{
		get { return _Material ?? (_Material = new Material((Shader)null)); }
		set { _Material = value; }
	}

	// Made on first use from the material, as a panel would when it first draws the widget.
	public UIDrawCall drawCall
	{
		get
		{
			if (_DrawCall == null)
			{
				_DrawCall = new UIDrawCall { dynamicMaterial = new Material(material) };
			}
			return _DrawCall;
		}
	}
}
