/// <summary>
/// What a row of a player's ready-up panel sets: the colour, the team colour, a costume piece, or
/// the colour or team of a computer player. The player select screen picks the rows of a slot by it.
/// </summary>
public enum PlayerSettingsType
{
    Color,
    Team,
    Costume,
    AIColor,
    AITeam
}
