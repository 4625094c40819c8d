/// <summary>
/// Math helpers beyond Mathf.
/// </summary>
public static class MathE
{
	/// <summary>
	/// Maps the value linearly from one range onto another, without clamping: 5 in 0..10 onto
	/// 0..1 gives 0.5, and 20 gives 2.
	/// </summary>
	public static float Map(float value, float fromMin, float fromMax, float toMin, float toMax)
	{
		return toMin + (value - fromMin) * (toMax - toMin) / (fromMax - fromMin);
	}
}
