using UnityEngine;
using System.Collections.Generic;
public class BulletSpawner : MonoBehaviour {
	
	
	
	
	private List<GameObject> bulletPool;
	public int bulletPoolSize = 5;
	public float shotDelay = 2f;
	public float bulletVelocity = 20f;
	public Bullet bulletReference;
	public bool trackPlayer = false;
	
	private IndependentTimer shotTimer;
	private int poolIndex = 0;
	
	// Use this for initialization
	void Start () {
		
		//Build pool
		bulletPool = new List<GameObject>();
		// The pool is built once. Every bullet starts inactive at the spawner's position.
		for (int i = 0; i < bulletPoolSize; i++) {
			
			GameObject blt = Instantiate(bulletReference.gameObject, transform.position, Quaternion.identity) as GameObject; //need this as an obj for the function
			NGUITools.SetActive(blt, false);
			bulletPool.Add(blt);
		}
		
		//creates new shotTimer
		shotTimer = gameObject.AddComponent<IndependentTimer>();
		shotTimer.TimerFinished += ShotTimer_TimerFinished;
		shotTimer.StartTimer(shotDelay);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	
	//start again when the timer has finished
	public void ShotTimer_TimerFinished()
	{
		FireShot();
		shotTimer.StartTimer(shotDelay);
	}
	
	public void FireShot() {
		
		// Round robin over the pool. With 5 bullets the sixth shot reuses the first bullet, which
		// is repositioned even if it is still flying.
		Bullet currentBullet = bulletPool[poolIndex].GetComponent<Bullet>();
		
		if (currentBullet != null) {//Make sure we have a bullet
			//Assign bullet position, trejectorie & states
			currentBullet.timeAlive = 8f;
			currentBullet.velocity = bulletVelocity;
			currentBullet.transform.position = transform.position;
			// The trajectory is the spawner's forward direction at the moment of firing.
			currentBullet.trajectory = transform.forward;
			
			
			NGUITools.SetActive(currentBullet.gameObject, true);
		}else{
			Debug.LogError("currentBullet is null");
		}
		
		//fire bait increment up to make a new shot next time.
		poolIndex++;
		if (poolIndex > bulletPool.Count - 1) {
			poolIndex = 0;
		}
		
		//For timer
		shotTimer.StartTimer(shotDelay);
	}
	
	
}
