// Stand-in for NGUI's UILabel: holds its text and colours; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	public string text = "";
	public Color effectColor = Color.black;
}
