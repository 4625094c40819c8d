using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the rules of each versus match type and which one is played. The match types are
/// components on an object of their own, made when a match type is first chosen.
/// </summary>
public static class MatchTypeController
{
	private static GameObject _MatchTypesObject;

	private static Dictionary<MatchType, MatchTypeBase> _MatchTypes = new Dictionary<MatchType, MatchTypeBase>();

	private static MatchTypeBase _CurrentMatchType;

	/// <summary>
	/// The match type being played, or null before one is chosen.
	/// </summary>
	public static MatchTypeBase CurrentMatchType
	{
		get { return _CurrentMatchType; }
	}

	/// <summary>
	/// Chooses the match type to play; MatchOptions names it too.
	/// </summary>
	public static void ChangeMatchType(MatchType matchType)
	{
		MatchOptions.CurrentMatchType = matchType;
		_CurrentMatchType = GetMatchType(matchType);
	}

	public static bool IsCurrentMatchType(MatchType matchType)
	{
		return _CurrentMatchType != null && _CurrentMatchType.VersusMatchType == matchType;
	}

	private static MatchTypeBase GetMatchType(MatchType matchType)
	{
		// A destroyed object compares equal to null; its match types went with it.
		if (_MatchTypesObject == null)
		{
			_MatchTypesObject = new GameObject("MatchTypes");
			Object.DontDestroyOnLoad(_MatchTypesObject);
			_MatchTypes.Clear();
		}

		MatchTypeBase matchTypeRules;
		if (!_MatchTypes.TryGetValue(matchType, out matchTypeRules))
		{
			matchTypeRules = AddMatchType(matchType);
			_MatchTypes[matchType] = matchTypeRules;
		}

		return matchTypeRules;
	}

	private static MatchTypeBase AddMatchType(MatchType matchType)
	{
		switch (matchType)
		{
			case MatchType.LastManStanding:
				return _MatchTypesObject.AddComponent<MatchTypeLastManStanding>();
			case MatchType.ScoreAttack:
				return _MatchTypesObject.AddComponent<MatchTypeScoreAttack>();
			case MatchType.HeartThrob:
				return _MatchTypesObject.AddComponent<MatchTypeHeartThrob>();
			case MatchType.HeartDrop:
				return _MatchTypesObject.AddComponent<MatchTypeHeartDrop>();
			case MatchType.UFO:
				return _MatchTypesObject.AddComponent<MatchTypeUFO>();
		}

		return null;
	}
}
