/// <summary>
/// The way a horizontal setting is stepped. The values are the step itself, so a direction can be
/// added to an index: Left is -1, None 0 and Right +1.
/// </summary>
public enum PlayerSettingsItemDirection
{
    Left = -1,
    None = 0,
    Right = 1
}
