using UnityEngine;

/// <summary>
/// Settings of the session being played: challenge or versus, local play, and the hit
/// invulnerability time.
/// </summary>
public class PlayerOptions : SingletonBase<PlayerOptions>
{
	/// <summary>
	/// Seconds a player cannot be hit again after a spear clash.
	/// </summary>
	[SerializeField]
	private float _InvulnerabilityTimer = 0.5f;

	private bool _IsInChallengeMode;
	private bool _IsInLocalPlay;

	public float InvulnerabilityTimer
	{
		get { return _InvulnerabilityTimer; }
	}

	/// <summary>
	/// True while a challenge level is being played rather than a versus match.
	/// </summary>
	public bool IsInChallengeMode
	{
		get { return _IsInChallengeMode; }
		set { _IsInChallengeMode = value; }
	}

	/// <summary>
	/// True while a local match is on screen (not suspended or left).
	/// </summary>
	public bool IsInLocalPlay
	{
		get { return _IsInLocalPlay; }
		set { _IsInLocalPlay = value; }
	}
}
