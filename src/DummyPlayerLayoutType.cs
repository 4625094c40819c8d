/// <summary>
/// The podium dummy layouts, one for each number of players; the value is the player count.
/// </summary>
public enum DummyPlayerLayoutType
{
	OnePlayer = 1,
	TwoPlayers = 2,
	ThreePlayers = 3,
	FourPlayers = 4
}
