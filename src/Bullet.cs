using UnityEngine;
public class Bullet : MonoBehaviour {

	public Vector3 trajectory;
	public float timeAlive = 0f;
	public float velocity = 0f;
	
	public Bullet(){}
	
	// Use this for initialization
	private void Start () {
		// Start runs once per instance, so a pooled bullet keeps this fixed rotation whatever its
		// trajectory.
		transform.rotation = Quaternion.Euler (new Vector3(90, 180, 0));
	}
	
	// Update is called once per frame
	private void Update () {
		//Bullet timer
		if (enabled) {
			transform.position += (trajectory * velocity * Time.deltaTime);
		}
		
		// A timeAlive of zero or less means no lifetime, and the bullet keeps moving until
		// something else deactivates it.
		if(timeAlive > 0) {
			timeAlive -= Time.deltaTime;
			if (timeAlive <= 0f) { //Turn off after time has run out and already handled what it hit
				gameObject.SetActive(false);
			}
		}
	}
	
	
	public Vector3 Trajectory {
		get {
			return trajectory;
		}
		set {
			trajectory = value;
		}
	}
}
