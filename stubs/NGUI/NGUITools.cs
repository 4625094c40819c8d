// Stand-in for NGUI's NGUITools: activating objects and finding a component up the hierarchy.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
		{
			go.SetActive(state);
		}
	}

	// The object itself first, then each parent in turn; inactive ones count too.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null)
		{
			return null;
		}
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T component = t.GetComponent<T>();
			if (component != null)
			{
				return component;
			}
		}
		return null;
	}
}
