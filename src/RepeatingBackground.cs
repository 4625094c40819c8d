using UnityEngine;

public class RepeatingBackground : MonoBehaviour {

	public float Speed = 20f;
	private float _GameObjectWidth;
	private Vector3 _OriginalPosition;
	// Use this for initialization
	void Start ()
	{
		// Rotation is cleared while measuring, so the renderer's width is taken along unrotated x,
		// then restored.
		Quaternion originalRotation = transform.rotation;
		transform.rotation = Quaternion.identity;
		_GameObjectWidth = gameObject.renderer.bounds.size.x;
		_OriginalPosition = transform.localPosition;
		transform.rotation = originalRotation;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 position = transform.localPosition;
		// Moves along the object's own right axis at Speed units per second. With Speed 20 at 60
		// frames per second, that is about 0.33 units per frame.
		Vector3 localSpeed = Vector3.Normalize(transform.right) * Time.deltaTime * Speed;
		position += localSpeed;
		//Be careful about room size if it's slowed down for slow motion...
		if(Mathf.Abs((position - _OriginalPosition).magnitude) > _GameObjectWidth)
		{
			position = _OriginalPosition;
		}

		transform.localPosition = position;

	}
}
