/// <summary>
/// A platform overlay (Steam, PS4 dialogs) that reports when it opens (true) and closes (false).
/// </summary>
public interface IPlatformOverlay
{
    event System.Action<bool> OverlayToggled;
}
