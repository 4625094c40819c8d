using UnityEngine;

/// <summary>
/// Random helpers beyond UnityEngine.Random.
/// </summary>
public static class RandomE
{
	/// <summary>
	/// True or false with even chance.
	/// </summary>
	public static bool SplitChance()
	{
		return Random.value < 0.5f;
	}
}
