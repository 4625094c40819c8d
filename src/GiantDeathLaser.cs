/*
 * Runs a repeating laser cycle. During recharge the laser object is off; during heat-up a child
 * particle emitter's particles are pulled toward myCenterPoint; during firing the laser is on and
 * the camera and UI shake. ChangeState zeroes currentTimeInState before running the new state's
 * entry method. Each frame UpdateState advances that timer, and the current state's update method
 * moves on once its time is exceeded. Update also casts a sphere along the object's right axis
 * every frame and logs the hit point.
 */
using UnityEngine;

public class GiantDeathLaser : MonoBehaviour
{
	public Transform myCenterPoint;

	[SerializeField]
	private GameObject myLaser;

	[SerializeField]
	private float rechargeTime;

	[SerializeField]
	private float heatingUpTime;

	[SerializeField]
	private float firingTime;

	[SerializeField]
	private float particleHeatUpSpeed;

	private GiantDeathLaserState laserState;

	private float currentTimeInState;

	private ParticleSystem myEmitter;

	private void Start()
	{
		myEmitter = base.transform.GetComponentInChildren<ParticleSystem>();
		if (myEmitter == null)
		{
			Debug.LogError("Couldn't find particle emitter in Giant Death Laser object");
		}
		myEmitter.enableEmission = false;
		ChangeState(GiantDeathLaserState.recharging);
		currentTimeInState = 0f;
	}

	private void Update()
	{
		UpdateState();
		Ray ray = new Ray(base.transform.position, base.transform.right);
		RaycastHit hitInfo = default(RaycastHit);
		int layerMask = 32768;
		Physics.SphereCast(ray, 1f, out hitInfo, 25f, layerMask);
		Debug.Log(hitInfo.point);
	}

	private void PullInParticles()
	{
		if (!(myEmitter == null))
		{
			ParticleSystem.Particle[] particles = new ParticleSystem.Particle[myEmitter.particleCount];
			int liveCount = myEmitter.GetParticles(particles);
			// Moves each particle a fraction deltaTime * particleHeatUpSpeed of the way to the
			// centre; with 0.02 and 5 that is 10%. Lerp clamps the fraction at 1, so a large speed
			// snaps particles onto the centre.
			for (int i = 0; i < particles.Length; i++)
			{
				particles[i].position = Vector3.Lerp(particles[i].position, myCenterPoint.position, Time.deltaTime * particleHeatUpSpeed);
			}
			myEmitter.SetParticles(particles, liveCount);
		}
	}

	private void ChangeState(GiantDeathLaserState newState)
	{
		currentTimeInState = 0f;
		laserState = newState;
		switch (newState)
		{
		case GiantDeathLaserState.recharging:
			EnterRechargeState();
			break;
		case GiantDeathLaserState.heatingUp:
			EnterHeatingUpState();
			break;
		case GiantDeathLaserState.Firing:
			EnterFiringState();
			break;
		}
	}

	private void UpdateState()
	{
		currentTimeInState += Time.deltaTime;
		switch (laserState)
		{
		case GiantDeathLaserState.recharging:
			UpdateRechargeState();
			break;
		case GiantDeathLaserState.heatingUp:
			UpdateHeatingUpState();
			break;
		case GiantDeathLaserState.Firing:
			UpdateFiringState();
			break;
		}
	}

	private void EnterRechargeState()
	{
		myLaser.SetActive(false);
	}

	private void UpdateRechargeState()
	{
		// The comparison is strict, so the state lasts just over rechargeTime, by up to one frame.
		if (currentTimeInState > rechargeTime)
		{
			ChangeState(GiantDeathLaserState.heatingUp);
		}
	}

	private void EnterHeatingUpState()
	{
		myEmitter.enableEmission = true;
	}

	private void UpdateHeatingUpState()
	{
		PullInParticles();
		PullInParticles();
		if (currentTimeInState > heatingUpTime)
		{
			ChangeState(GiantDeathLaserState.Firing);
		}
	}

	private void EnterFiringState()
	{
		// The laser is on while firing; returning to recharge turns it off.
		myLaser.SetActive(true);
		myEmitter.enableEmission = false;
		SingletonBase<CameraController>.Instance.ShakeUI();
		SingletonBase<CameraController>.Instance.Shake(0.8f);
	}

	private void UpdateFiringState()
	{
		if (currentTimeInState > firingTime)
		{
			ChangeState(GiantDeathLaserState.recharging);
		}
	}

	private enum GiantDeathLaserState
	{
		recharging = 0,
		heatingUp = 1,
		Firing = 2
	}
}
