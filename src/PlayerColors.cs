using UnityEngine;

/// <summary>
/// One player colour: the body tint, the darker status bar shade and the lighter text colour for
/// highlighted labels. The same object is shared by everyone holding the colour, so HasBeenChosen
/// marks it as taken for all of them.
/// </summary>
[System.Serializable]
public class PlayerColors
{
	public Color bodyColor;
	public Color statusBarColor;
	public Color highlightedFontColor;

	/// <summary>
	/// Taken by a slot in player select.
	/// </summary>
	public bool HasBeenChosen { get; set; }

	public PlayerColors()
	{
	}

	public PlayerColors(Color bodyColor, Color statusBarColor, Color highlightedFontColor)
	{
		this.bodyColor = bodyColor;
		this.statusBarColor = statusBarColor;
		this.highlightedFontColor = highlightedFontColor;
	}
}
