/*
 * Records its world position each time it is enabled and registers with the WorldManager reset
 * list. On every loaded match it moves back to that position with gravity switched on.
 */
using UnityEngine;

public class SceneResetPosition : MonoBehaviour {

	private Vector3 originalPosition;
	void Start ()
	{
	    PreGameState.OnLoadedMatch += SceneReset;
	}
	
	void OnDestroy ()
	{
		PreGameState.OnLoadedMatch -= SceneReset;
	}
	
	void OnEnable () {
	    SingletonBase<WorldManager>.Instance.AddResetObject(gameObject);
		originalPosition = transform.position;
		rigidbody.useGravity = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void SceneReset ()
	{
		transform.position = originalPosition;
		rigidbody.useGravity = true;		
	}
}
