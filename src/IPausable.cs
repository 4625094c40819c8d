/// <summary>
/// Anything that stops while the game is paused.
/// </summary>
public interface IPausable
{
    void OnPause(bool isPaused);
}
