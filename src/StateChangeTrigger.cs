/// <summary>
/// What makes a ScreenStateChanger change state.
/// </summary>
public enum StateChangeTrigger
{
    OnItemTriggered,
    OnBackButton,
    OnDelayExitPress,
    OnStartPress
}
