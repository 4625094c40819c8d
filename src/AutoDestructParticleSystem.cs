using UnityEngine;

/// <summary>
/// Destroys its object once the particle system on it has no live particles left and has stopped
/// playing, for one-off bursts spawned at runtime.
/// </summary>
public class AutoDestructParticleSystem : MonoBehaviour
{
	private ParticleSystem _ParticleSystem;

	private void Start()
	{
		_ParticleSystem = GetComponent<ParticleSystem>();
	}

	private void LateUpdate()
	{
		if (_ParticleSystem != null && !_ParticleSystem.IsAlive())
		{
			Destroy(gameObject);
		}
	}
}
