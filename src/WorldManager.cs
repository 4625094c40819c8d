using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts the level back into its starting state between rounds. Reset objects get a SceneReset
/// message and are then forgotten (they register again, e.g. on enable); dynamic objects stay
/// registered and are shown again and sent RoundReset on every reset.
/// </summary>
public class WorldManager : SingletonBase<WorldManager>
{
	private List<GameObject> _ResetObjects = new List<GameObject>();
	private List<GameObject> _DynamicObjects = new List<GameObject>();

	public void AddResetObject(GameObject resetObject)
	{
		if (!_ResetObjects.Contains(resetObject))
		{
			_ResetObjects.Add(resetObject);
		}
	}

	public void AddDynamicObject(GameObject dynamicObject)
	{
		if (!_DynamicObjects.Contains(dynamicObject))
		{
			_DynamicObjects.Add(dynamicObject);
		}
	}

	public void Reset()
	{
		// The list is emptied before the messages go out, so objects that register again while
		// resetting stay registered for the next reset.
		List<GameObject> resetObjects = new List<GameObject>(_ResetObjects);
		_ResetObjects.Clear();

		foreach (GameObject resetObject in resetObjects)
		{
			if (resetObject != null)
			{
				resetObject.SendMessage("SceneReset", SendMessageOptions.DontRequireReceiver);
			}
		}

		// Destroyed objects (e.g. of an unloaded level) drop out.
		_DynamicObjects.RemoveAll(dynamicObject => dynamicObject == null);

		foreach (GameObject dynamicObject in _DynamicObjects)
		{
			// Messages reach active objects only, so hidden ones are shown first.
			dynamicObject.SetActive(true);
			dynamicObject.SendMessage("RoundReset", SendMessageOptions.DontRequireReceiver);
		}
	}
}
