/// <summary>
/// A control that can tell whether its device is still plugged in.
/// </summary>
public interface IControllerConnected
{
    bool IsControllerConnected();
}
