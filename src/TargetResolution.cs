/// <summary>
/// A screen size in pixels that ResolutionChanger switches to.
/// </summary>
[System.Serializable]
public class TargetResolution
{
	public int width;
	public int height;
}
