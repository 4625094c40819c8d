using UnityEngine;

/// <summary>
/// Spaces out the hits a player takes from hazards: after one hazard hit, no hazard can hit the
/// player again until _HazardHitDelay seconds have passed, however long it stays in contact.
/// </summary>
public class PlayerHazardDelayController : MonoBehaviour
{
	[SerializeField]
	private float _HazardHitDelay = 0.5f;

	private float _NextHitTime;

	/// <summary>
	/// True when the delay since the last hazard hit has run out; the hit then counts and a new
	/// delay starts.
	/// </summary>
	public bool CanPlayerHitHazard()
	{
		if (Time.time < _NextHitTime)
		{
			return false;
		}

		_NextHitTime = Time.time + _HazardHitDelay;
		return true;
	}
}
