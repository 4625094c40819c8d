/*
 * Level carousel screen that, on confirm, checks the level against the current game type, fades
 * out, and loads CurrentLevel once the fade finishes. _IsLoading blocks carousel input from that
 * confirm until the loader's callback clears it and exits the screen.
 */
using UnityEngine;

public class LevelSelect : CarouselBaseScreen
{
    public static string CurrentLevelName { get; set; }
    public static LevelMetaInformation CurrentLevel { get; set; }

    private bool _IsLoading;

    public override void Enter()
    {
        _IsLoading = false;

        SingletonBase<MusicPlayer>.Instance.StartPlaylist(MusicPlaylistType.Menus);

        base.Enter();
        // Only the active player controls drive this screen.
        SetMenuControls(PlayerControlManager.ActivePlayerControls);
    }

    public override void Exit()
    {
        SetBackgroundState(false);
        base.Exit();
    }

    public override void UpdateState()
    {
        if (_IsLoading)
        {
            return;
        }

        base.UpdateState();
    }

    public override void ContinueToNextScreen()
    {
        // Confirming a level that is not allowed in the current game type does nothing: no sound,
        // no fade.
        if (!DemoManager.IsItemAllowedInCurrentGameType(CurrentLevel.AllowedGameVersions))
        {
            return;
        }

        SingletonBase<TransitionEffectScreen>.Instance.FadeOut(FadeOutComplete);

        _IsLoading = true;

        // SFX
        SingletonBase<SFXManager>.Instance.PlaySound("SFX_UISelectOption", 1f, false);

        base.ContinueToNextScreen();
    }

    private void FadeOutComplete()
    {
        SingletonBase<LevelLoader>.Instance.LoadLevel(CurrentLevel, (level) =>
            {
                _IsLoading = false;
                Exit();
            });
    }
}
