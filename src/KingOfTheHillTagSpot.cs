using UnityEngine;

/// <summary>
/// The spot of a capture zone that a player stings with the tusk to take the zone: the zone pushes
/// the others out and scores for the new leader, and the spot takes the leader's colour.
/// </summary>
public class KingOfTheHillTagSpot : MonoBehaviour
{
	[SerializeField]
	private tk2dSprite _SpotSprite;

	private KingOfTheHillCaptureZone _CaptureZone;

	private Color _OriginalColor;

	private void Awake()
	{
		_CaptureZone = GetComponentInParent<KingOfTheHillCaptureZone>();

		if (_SpotSprite != null)
		{
			_OriginalColor = _SpotSprite.color;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (!other.CompareTag("Spear") || !SingletonBase<PlayerOptions>.Instance.IsInLocalPlay)
		{
			return;
		}

		Player player = PlayerManager.GetPlayerFromCollider(other);
		if (player == null)
		{
			return;
		}

		// Pushed before the leader changes, since the zone skips a player who already leads.
		_CaptureZone.PushPlayers(player.gameObject);
		_CaptureZone.SetCurrentLeader(player.gameObject);

		if (_SpotSprite != null)
		{
			_SpotSprite.color = player.BodyColor;
		}
	}

	/// <summary>
	/// Back to no leader's colour.
	/// </summary>
	public void Reset()
	{
		if (_SpotSprite != null)
		{
			_SpotSprite.color = _OriginalColor;
		}
	}
}
