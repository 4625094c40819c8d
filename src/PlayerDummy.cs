/*
 * Turns the object and its children into a static copy as soon as it wakes, by removing every
 * joint, rigidbody, collider and particle system under it.
 */
using UnityEngine;

public class PlayerDummy : MonoBehaviour
{
	private void Awake()
	{
		var joints = GetComponentsInChildren<Joint>();
		var rigidbodies = GetComponentsInChildren<Rigidbody>();
		var colliders = GetComponentsInChildren<Collider>();
		var particles = GetComponentsInChildren<ParticleSystem>();
		
		DestroyPhysics( joints );
		DestroyPhysics( rigidbodies );
		DestroyPhysics( colliders );
		DestroyPhysics( particles );
	}
		
	/// <summary>
	/// Taking the base Component array lets one loop serve all four kinds; Unity's Destroy removes
	/// each component at the end of the current frame.
	/// </summary>
	private void DestroyPhysics( Component[] components )
	{
		foreach ( var component in components)		
			Destroy(component);		
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}
}
