using System.Collections.Generic;

/// <summary>
/// What one finished round leaves for the score screens: the round's primary and secondary scores
/// and the player indices that won it.
/// </summary>
public class VersusRoundData
{
	public VersusRoundData(ScoreScreenVariable primaryScores, ScoreScreenVariable secondaryScores, IEnumerable<int> winnerPlayerIndices)
	{
		PrimaryScores = primaryScores;
		SecondaryScores = secondaryScores;
		WinnerPlayerIndices = winnerPlayerIndices;
	}

	public ScoreScreenVariable PrimaryScores { get; private set; }

	public ScoreScreenVariable SecondaryScores { get; private set; }

	public IEnumerable<int> WinnerPlayerIndices { get; private set; }
}
