/*
 * Treats every rigidbody under a multi-body player as one body, applying forces, impulses,
 * velocities, kinematic state and speed caps to each collected rigidbody in turn. Rigidbodies and
 * physics sections are gathered once in Awake, and the body-wide methods return early when none
 * were found. Sections report entering and leaving damping areas, which sets per-step damping
 * rates that FixedUpdate applies while any section is inside an area. FixedUpdate also wakes any
 * sleeping body on every step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class PlayerPhysicsController : MonoBehaviour
{
	[SerializeField]
	private Rigidbody _HeadRigidbody;
	[SerializeField]
	private float maxSpeed;	
	[SerializeField]
	private float dampenedMaxSpeed;	
	[SerializeField]
	private float maxAngularSpeed;
	[SerializeField]
	private float dampenedMaxAngularSpeed;	
	[SerializeField]
	private float heartThrobSlowdownTime;	
	private bool _IsDampeningMovement;
	private List<Rigidbody> _RigidBodies = new List<Rigidbody>();
	private List<PlayerPhysicsSection> _PhysicSections = new List<PlayerPhysicsSection>();
	private float _AngularDampen;
	private float _VelocityDampen;
	
	public float MaxSpeed {
		get { return maxSpeed; }
	}
	
	private void Awake()
	{		
		// if the gameobject contains a PlayerDummy script we dont want to add the rigidbodies or the physics sections
		if (GetComponent<PlayerDummy>() == null )		
		{
			_RigidBodies.AddRange( GetComponentsInChildren<Rigidbody>() );
			_PhysicSections.AddRange( GetComponentsInChildren<PlayerPhysicsSection>() );		
		}		
	}
			
	public void ToggleKinematic( bool setKinematic )
	{
		if ( ! HasRigidBodies() )
			return;
		
		for ( int i = 0; i < _RigidBodies.Count; i ++ )
		{
			Rigidbody rigidBody = _RigidBodies[i];
			rigidBody.isKinematic = setKinematic;
		}
	}
	
	public Vector3 GetAverageVelocity()
	{
		Vector3 velocity = Vector3.zero;
		
		if ( ! HasRigidBodies() )
			return velocity;
		
		for ( int i = 0; i < _RigidBodies.Count; i ++ )
		{
			Rigidbody rigidBody = _RigidBodies[i];
			velocity += rigidBody.velocity;
		}
		// A plain mean that ignores mass; the early return above keeps the divisor from being
		// zero.
		return velocity / _RigidBodies.Count;
	}
	
	public void AddForceToAllRigidbodies( Vector3 force )
	{
		if ( ! HasRigidBodies() )
			return;
		
		for ( int i = 0; i < _RigidBodies.Count; i ++ )
		{
			Rigidbody rigidBody = _RigidBodies[i];
			rigidBody.AddForce( force, ForceMode.Force );
		}		
	}
	
	public void AddImpulseToAllRigidbodies( Vector3 impulse )
	{
		if ( ! HasRigidBodies() )
			return;
		
		for ( int i = 0; i < _RigidBodies.Count; i ++ )
		{
			Rigidbody rigidBody = _RigidBodies[i];
			rigidBody.AddForce( impulse, ForceMode.Impulse );
		}	
		
		// Impulses can push bodies past maxSpeed and maxAngularSpeed, so speeds are clamped
		// straight after.
		DampenSpeed();
	}
	
	public void AddImpulseToHead( Vector3 impulse )
	{
		if ( _HeadRigidbody == null )
			return;
		
		_HeadRigidbody.AddForce( impulse, ForceMode.Impulse );
	}
	
	public void SetAllRigidbodyLinearVelocities( Vector3 velocity )
	{
		if ( ! HasRigidBodies() )
			return;
		
		for ( int i = 0; i < _RigidBodies.Count; i ++ )
		{
			Rigidbody rigidBody = _RigidBodies[i];
			// Kinematic bodies are skipped and keep their current motion.
			if ( ! rigidBody.isKinematic )
				rigidBody.velocity = velocity;
		}	
	}
	
	public void Knockback( Vector3 originPosition, float pushAmount )
	{
		if ( ! HasRigidBodies() )
			return;
		
		for ( int i = 0; i < _RigidBodies.Count; i ++ )
		{
			Rigidbody rigidBody = _RigidBodies[i];
			
			rigidBody.AddForce( GetExplosionDirection( originPosition, rigidBody.transform.position, pushAmount ), ForceMode.Impulse );
		}
	}
	
	private Vector3 GetExplosionDirection( Vector3 originPosition, Vector3 rigidBodyPosition, float pushAmount )
	{
		// Each body is pushed away from the origin along its own direction, scaled by pushAmount.
		// A body exactly at the origin normalizes to zero and gets no push.
		Vector3 direction = rigidBodyPosition - originPosition;
		direction.Normalize();
		return direction * pushAmount;
	}
	
	public void DampenSpeed()
	{
		if ( ! HasRigidBodies() )
			return;
		
		for ( int i = 0; i < _RigidBodies.Count; i ++ )
		{
			Rigidbody rigidBody = _RigidBodies[i];
			// Comparing squared magnitudes avoids a square root. Only an excess is clamped, and
			// the direction is kept.
			if ( rigidBody.velocity.sqrMagnitude > ( maxSpeed * maxSpeed ))
				rigidBody.velocity = Vector3.ClampMagnitude( rigidBody.velocity, maxSpeed );
			
			if ( rigidBody.angularVelocity.sqrMagnitude > ( maxAngularSpeed * maxAngularSpeed ))
				rigidBody.angularVelocity = Vector3.ClampMagnitude(rigidBody.angularVelocity, maxAngularSpeed);
		}	
	}
	
	public void DampenRigidBodies( float angularAmount, float velocityAmount )
	{
		if ( ! HasRigidBodies() )
			return;
		
		// Turns a per-second rate into a per-step factor: with a fixed step of 0.02 and an amount
		// of 5, velocities are multiplied by 0.9 on each FixedUpdate.
		angularAmount = 1.0f - (Time.fixedDeltaTime * angularAmount);
		velocityAmount = 1.0f - (Time.fixedDeltaTime * velocityAmount);
		
		for ( int i = 0; i < _RigidBodies.Count; i ++ )
		{
			Rigidbody rigidBody = _RigidBodies[i];
			if ( ! rigidBody.isKinematic )
			{
				rigidBody.rigidbody.velocity *= velocityAmount;
				rigidBody.rigidbody.angularVelocity *= angularAmount;
			}						
		}
	}
	
	public void KeepRigidbodiesAwake()
	{
		if ( ! HasRigidBodies() )
			return;
		
		for ( int i = 0; i < _RigidBodies.Count; i ++ )
		{
			Rigidbody rigidBody = _RigidBodies[i];
			if ( rigidBody.IsSleeping() )
				rigidBody.WakeUp();
		}
	}
		
	private void FixedUpdate()
	{
		if ( _IsDampeningMovement )
		{
			DampenRigidBodies( _AngularDampen, _VelocityDampen );			
		}
						
		// Runs every physics step whether or not damping is on, so no body stays asleep.
		KeepRigidbodiesAwake();
	}
	
	public void PhysicsSectionEnter( DampingArea dampingArea )
	{		
		SetDampingAmount( dampingArea );
	}
	
	public void PhysicsSectionExit( DampingArea dampingArea )
	{
		SetDampingAmount( dampingArea );
	}		
	
	private void SetDampingAmount( DampingArea dampingArea )
	{
		// Damping grows with the number of sections in any area, times 1.5, using the rates of the
		// area just entered or left. Two sections inside an area with DampenVelocity 2 give 2 × 3
		// = 6.
		float dampedSections = _PhysicSections.Count( physicsSection => physicsSection.IsInDampingArea ) * 1.5f;
		_AngularDampen = dampingArea.DampenAngular * dampedSections;
		_VelocityDampen = dampingArea.DampenVelocity * dampedSections;
		// Damping runs only while at least one section is inside an area.
		_IsDampeningMovement = _PhysicSections.Any( physicsSection => physicsSection.IsInDampingArea );
	}
	
	private bool HasRigidBodies()
	{
		return _RigidBodies != null && _RigidBodies.Count > 0;
	}
}
