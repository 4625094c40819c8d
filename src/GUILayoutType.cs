/// <summary>
/// The arrangements of the in-game HUD that the options offer; each IngameGUILayout names one.
/// The first is the one a new save starts with.
/// </summary>
public enum GUILayoutType
{
    Standard,
    Compact
}
