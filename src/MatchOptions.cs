/// <summary>
/// The rules chosen for the versus match: its type, the lives, the score to win, the time limit
/// and the rounds.
/// </summary>
public static class MatchOptions
{
	private static MatchType _CurrentMatchType = MatchType.LastManStanding;
	private static int _GameLives = 3;
	private static int _ScoreToWin = 10;
	private static int _GameTimeOption = -1;
	private static int _Rounds = 1;

	/// <summary>
	/// Set with the match type that MatchTypeController plays.
	/// </summary>
	public static MatchType CurrentMatchType
	{
		get { return _CurrentMatchType; }
		set { _CurrentMatchType = value; }
	}

	/// <summary>
	/// The lives each player starts a round with.
	/// </summary>
	public static int GameLives
	{
		get { return _GameLives; }
		set { _GameLives = value; }
	}

	/// <summary>
	/// The score that wins a round of the scoring match types.
	/// </summary>
	public static int ScoreToWin
	{
		get { return _ScoreToWin; }
		set { _ScoreToWin = value; }
	}

	/// <summary>
	/// The time limit of a round in seconds; -1 for none.
	/// </summary>
	public static int GameTimeOption
	{
		get { return _GameTimeOption; }
		set { _GameTimeOption = value; }
	}

	/// <summary>
	/// The rounds a player must win to win the match.
	/// </summary>
	public static int Rounds
	{
		get { return _Rounds; }
		set { _Rounds = value; }
	}

	/// <summary>
	/// A match of more than one round to win is played in rounds; otherwise one round decides it.
	/// </summary>
	public static bool HasRounds
	{
		get { return _Rounds > 1; }
	}
}
