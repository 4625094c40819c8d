/// <summary>
/// One score that the score screens show, kept for each player index (PlayerNumber - 1, or the
/// side index in heart drop) of a round.
/// </summary>
public class ScoreScreenVariable
{
	private int[] _Values = new int[PlayerManager.MaxPlayers];

	/// <summary>
	/// The value of every player index, 0 for those that did not play.
	/// </summary>
	public int[] GetValues()
	{
		return _Values;
	}

	public int GetValue(int playerIndex)
	{
		return _Values[playerIndex];
	}

	public void SetValue(int playerIndex, int value)
	{
		_Values[playerIndex] = value;
	}

	public void IncrementValue(int playerIndex, int amount)
	{
		_Values[playerIndex] += amount;
	}
}
