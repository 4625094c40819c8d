using System.Linq;
using UnityEngine;

/// <summary>
/// Finding objects by what they implement rather than by their class.
/// </summary>
public static class FindE
{
	/// <summary>
	/// Every active component in the scene that implements T, e.g. all IPausable objects when the
	/// pause screen opens. The searcher is the object asking.
	/// </summary>
	public static T[] FindObjectsOfInterface<T>(MonoBehaviour searcher) where T : class
	{
		return Object.FindObjectsOfType(typeof(MonoBehaviour)).OfType<T>().ToArray();
	}
}
