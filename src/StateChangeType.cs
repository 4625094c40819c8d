/// <summary>
/// How a ScreenStateChanger moves to its target state: replace the current one, suspend the
/// current one beneath it, or resume a suspended one.
/// </summary>
public enum StateChangeType
{
    Change,
    Suspend,
    Resume
}
