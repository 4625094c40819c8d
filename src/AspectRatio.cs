/// <summary>
/// Screen aspect ratios, as combinable flags so an item can name several.
/// </summary>
[System.Flags]
public enum AspectRatio
{
	Aspect4by3 = 1 << 0,
	Aspect5by4 = 1 << 1,
	Aspect3by2 = 1 << 2,
	Aspect16by10 = 1 << 3,
	Aspect16by9 = 1 << 4
}
