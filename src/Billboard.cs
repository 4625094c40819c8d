using UnityEngine;

public class Billboard : MonoBehaviour {

	public Billboard() {}

	// Update is called once per frame
	private void Update () {
		// Points the object's forward axis at the main camera every frame.
		transform.LookAt(Camera.main.transform.position);
	}
}
