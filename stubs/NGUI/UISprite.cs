// Stand-in for NGUI's UISprite: holds its sprite name and fill amount; nothing is drawn.
public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;

	// Nothing is drawn, so there is no pixel size to match.
	public void MakePixelPerfect()
	{
	}
}
