/// <summary>
/// What the pause confirmation asks about.
/// </summary>
public enum ConfirmationType
{
    Exit,
    Restart
}
