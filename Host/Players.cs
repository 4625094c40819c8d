using UnityEngine;
using static Scene;

/// <summary>The player prefab and the managers that spawn players and their effects, and the camera that follows them.</summary>
public static class Players
{
	public static void AddManagers(GameObject camera)
	{
	}
}
