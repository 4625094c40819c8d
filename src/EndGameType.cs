/// <summary>
/// How a match, a round or a challenge run ended; picks the banner text and sound of the end.
/// </summary>
public enum EndGameType
{
	/// <summary>The match type's win condition was met.</summary>
	GameFinished,
	/// <summary>The time limit ran out.</summary>
	Timeout,
	/// <summary>The last round of a match with rounds was won.</summary>
	MatchFinished,
	/// <summary>A round was won and another follows.</summary>
	RoundWon,
	/// <summary>An obstacle challenge reached its finish line.</summary>
	ObstacleComplete,
	/// <summary>Every target of a target challenge was hit.</summary>
	TargetComplete
}
