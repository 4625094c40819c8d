/// <summary>
/// What a computer player is after: attack goes for the other players, wander roams the level's AI
/// nodes.
/// </summary>
public enum AIBehaviorType
{
	attack,
	wander
}
