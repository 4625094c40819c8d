using UnityEngine;

/// <summary>
/// Base of the scene's single-instance components. Instance is set in Awake; a subclass that
/// declares its own Awake hides this one (Unity calls only the most derived Awake), so Instance
/// then finds the object in the scene the first time it is asked for.
/// </summary>
public class SingletonBase<T> : MonoBehaviour where T : MonoBehaviour
{
	/// <summary>
	/// The registered instance; subclasses may set it themselves from their own Awake.
	/// </summary>
	protected static T instance;

	public static T Instance
	{
		get
		{
			// A destroyed instance compares equal to null, so a new one is looked up after a
			// scene change.
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(T)) as T;
			}
			return instance;
		}
	}

	protected virtual void Awake()
	{
		// The first instance to wake keeps the slot.
		if (instance == null)
		{
			instance = this as T;
		}
	}
}
