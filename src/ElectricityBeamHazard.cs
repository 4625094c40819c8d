/*
 * Cycles a damage beam through off, warm-up and on phases using a timer it adds to itself. Two
 * particle systems emit only during warm-up. Each timer finish advances one phase and starts the
 * timer for the next one. Start begins in Off, so the first finish after InitialDelay starts a
 * warm-up. The object registers with WorldManager as a reset object whenever it is enabled.
 */
using UnityEngine;

public class ElectricityBeamHazard : MonoBehaviour
{
	public float InitialDelay = 0.01f;

	public float TimeOn;

	public float Interval;

	public float WarmUpTime;

	public GameObject DamageBeam;

	public ParticleSystem Particle1;

	public ParticleSystem Particle2;

	private BeamState beamState;

	private IndependentTimer countdownTimer;

	private void Start()
	{
		beamState = BeamState.Off;
		DamageBeam.SetActive(false);
		countdownTimer = base.gameObject.AddComponent<IndependentTimer>();
		countdownTimer.TimerFinished += Countdown_TimerFinished;
		countdownTimer.StartTimer(InitialDelay);
		Particle1.enableEmission = false;
		Particle2.enableEmission = false;
	}

	private void Countdown_TimerFinished()
	{
		if (beamState == BeamState.On)
		{
			DamageBeam.SetActive(false);
			// Interval covers the quiet time plus the warm-up. With Interval 3, WarmUpTime 1 and
			// TimeOn 2, the beam is off for 2 s, warms for 1 s, then fires for 2 s, repeating
			// every 5 s.
			countdownTimer.StartTimer(Interval - WarmUpTime);
			beamState = BeamState.Off;
		}
		else if (beamState == BeamState.Off)
		{
			countdownTimer.StartTimer(WarmUpTime);
			beamState = BeamState.Warmup;
			Particle1.enableEmission = true;
			Particle2.enableEmission = true;
		}
		else if (beamState == BeamState.Warmup)
		{
			DamageBeam.SetActive(true);
			countdownTimer.StartTimer(TimeOn);
			beamState = BeamState.On;
			Particle1.enableEmission = false;
			Particle2.enableEmission = false;
		}
	}

	private void OnEnable()
	{
		SingletonBase<WorldManager>.Instance.AddResetObject(base.gameObject);
	}

	/// <summary>
	/// Reset enters On, so after InitialDelay the beam switches off and the cycle resumes; a
	/// warm-up's particles stop with it.
	/// </summary>
	public void SceneReset()
	{
		DamageBeam.SetActive(true);
		beamState = BeamState.On;
		countdownTimer.StartTimer(InitialDelay);
		Particle1.enableEmission = false;
		Particle2.enableEmission = false;
	}

	private void Update()
	{
	}

	private enum BeamState
	{
		On = 0,
		Off = 1,
		Warmup = 2
	}
}
