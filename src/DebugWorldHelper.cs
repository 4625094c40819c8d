using UnityEngine;

/// <summary>
/// Development help: a challenge level to boot straight into (by system name). Empty for a normal
/// start.
/// </summary>
public class DebugWorldHelper : SingletonBase<DebugWorldHelper>
{
	public string bootChallengeLevel = string.Empty;
}
