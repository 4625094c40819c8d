/// <summary>
/// Mode carousel screen that turns the menu background on and starts menu music on entry, and moves
/// to player select on confirm.
/// </summary>
public class ModeSelect : CarouselBaseScreen
{
    public override void Enter()
    {
        SetBackgroundState(true);
        SingletonBase<MusicPlayer>.Instance.StartPlaylist(MusicPlaylistType.Menus);
        base.Enter();
    }

    public override void ContinueToNextScreen()
    {
        stateManager.ChangeState<PlayerSelect>();
        base.ContinueToNextScreen();
    }
}
