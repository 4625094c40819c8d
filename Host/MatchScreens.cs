using UnityEngine;
using static Scene;

/// <summary>The screens of a versus match in MainScene: pre-game, the match, round and score screens, pause.</summary>
public static class MatchScreens
{
	public static void Build(GameObject screens, BaseState title)
	{
	}
}
