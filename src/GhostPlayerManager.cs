using UnityEngine;

/// <summary>
/// Records the challenge player's run and replays saved runs as ghosts. For now it holds the call
/// that ChallengeScoreController makes; recording and replay come in with challenge mode.
/// </summary>
public class GhostPlayerManager : MonoBehaviour
{
	public void WriteReplay()
	{
	}
}
