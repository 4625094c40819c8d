using UnityEngine;

/// <summary>
/// Spawns the one-off particle bursts of the game (impacts, splashes, confetti) from its prefabs;
/// each copy destroys itself when its particles are gone.
/// </summary>
public class EffectController : SingletonBase<EffectController>
{
	[SerializeField]
	private ParticleSystem _ImpactParticles;

	[SerializeField]
	private int _ImpactParticleCount = 20;

	[SerializeField]
	private ParticleSystem _AntiGravitySplash;

	[SerializeField]
	private int _AntiGravitySplashCount = 15;

	[SerializeField]
	private ParticleSystem _Confetti;

	[SerializeField]
	private int _ConfettiCount = 60;

	/// <summary>
	/// A burst where something hit hard: a player's heart, a capture zone taken, a finish reached.
	/// </summary>
	public void SpawnImpactParticles(Vector3 position)
	{
		SpawnParticles(_ImpactParticles, position, Quaternion.identity, null, _ImpactParticleCount);
	}

	/// <summary>
	/// A splash where a player leaves an anti-gravity zone; the angle (degrees about z, 0 pointing
	/// up) is the way the player went out.
	/// </summary>
	public void SpawnAntiGravitySplash(Player player, float angle)
	{
		SpawnParticles(_AntiGravitySplash, player.GetPlayerPosition(), Quaternion.Euler(0f, 0f, angle), null, _AntiGravitySplashCount);
	}

	/// <summary>
	/// Confetti for a finished challenge, kept under the given object (the level) so it goes with it.
	/// </summary>
	public void ExplodeConfetti(Vector3 position, GameObject parent)
	{
		SpawnParticles(_Confetti, position, Quaternion.identity, parent, _ConfettiCount);
	}

	private void SpawnParticles(ParticleSystem prefab, Vector3 position, Quaternion rotation, GameObject parent, int count)
	{
		ParticleSystem particles = Instantiate(prefab, position, rotation) as ParticleSystem;
		particles.gameObject.AddComponent<AutoDestructParticleSystem>();
		if (parent != null)
		{
			particles.transform.parent = parent.transform;
		}
		particles.transform.position = position;
		particles.Emit(count);
	}
}
