/// <summary>
/// Which kind of input a player control reads.
/// </summary>
public enum AssignedControlType
{
    WASD,
    Arrows,
    GamePad,
    PS3GamePad,
    PS4GamePad,
    AI
}
