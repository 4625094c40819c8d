using UnityEngine;

/// <summary>
/// Compares aspect ratios with the screen's.
/// </summary>
public static class Aspect2D
{
	/// <summary>
	/// True when the screen's aspect ratio (the nearest of AspectRatio's) is among the given ones.
	/// </summary>
	public static bool IsSameAsCurrentAspectRatio(AspectRatio aspectRatios)
	{
		return (aspectRatios & GetCurrentAspectRatio()) != 0;
	}

	private static AspectRatio GetCurrentAspectRatio()
	{
		float screenAspect = (float)Screen.width / Screen.height;

		AspectRatio[] ratios = { AspectRatio.Aspect4by3, AspectRatio.Aspect5by4, AspectRatio.Aspect3by2, AspectRatio.Aspect16by10, AspectRatio.Aspect16by9 };
		float[] values = { 4f / 3f, 5f / 4f, 3f / 2f, 16f / 10f, 16f / 9f };

		AspectRatio nearest = ratios[0];
		float nearestDifference = float.MaxValue;
		for (int i = 0; i < ratios.Length; i++)
		{
			float difference = Mathf.Abs(values[i] - screenAspect);
			if (difference < nearestDifference)
			{
				nearest = ratios[i];
				nearestDifference = difference;
			}
		}
		return nearest;
	}
}
