/// <summary>
/// What a player's in-game GUI shows for the current match type.
/// </summary>
public enum PlayerGUIDisplayType
{
	/// <summary>Hearts for the lives left.</summary>
	Lives,
	/// <summary>The score against the score to win.</summary>
	Score,
	/// <summary>The two sides' heart drop panels instead of the player GUIs.</summary>
	HeartDrop
}
