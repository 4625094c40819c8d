using UnityEngine;

/// <summary>
/// A one-shot countdown of its own, added as a component by whatever needs one: StartTimer(length)
/// starts it (again from the full length if it is already running) and TimerFinished is raised
/// once when the length has passed. It counts game time, so it stands still while the game is
/// paused and runs slower in slow motion.
/// </summary>
public class IndependentTimer : MonoBehaviour
{
	public delegate void TimerEventHandler();

	public event TimerEventHandler TimerFinished;

	private float _Length;
	private float _ElapsedTime;
	private bool _IsRunning;

	public void StartTimer(float length)
	{
		_Length = length;
		_ElapsedTime = 0f;
		_IsRunning = true;
	}

	private void Update()
	{
		if (!_IsRunning)
		{
			return;
		}

		_ElapsedTime += Time.deltaTime;
		if (_ElapsedTime >= _Length)
		{
			// Stopped before the handlers run, so a handler may start the timer again.
			_IsRunning = false;
			if (TimerFinished != null)
			{
				TimerFinished();
			}
		}
	}
}
