/*
 * Pause menu state. Entering or resuming sets timeScale to 0.00001 and pauses every IPausable
 * found; leaving restores timeScale 1 through TimeController and unpauses them. Menu items are
 * wired in InitializeState, skipping any left unassigned. Restart and Exit suspend this state
 * under PauseConfirmation, but a challenge-mode restart goes straight to its pre-game state. Mode,
 * Player and Level Select reset round wins and the whole game before changing state. Resume
 * returns to the challenge or normal game screen.
 */
using UnityEngine;

public class PauseScreen : BaseMenuScreen
{
    [SerializeField]
    protected MenuItemBase resumeItem;

    [SerializeField]
    protected MenuItemBase restartItem;

    [SerializeField]
    protected MenuItemBase levelSelectItem;

    [SerializeField]
    protected MenuItemBase modeSelectItem;

    [SerializeField]
    protected MenuItemBase playerSelectItem;

    [SerializeField]
    protected MenuItemBase exitItem;

    [SerializeField]
    private GameObject _InGameGUI;

    /// <summary>
    /// Blocks a second Restart until StateEntered clears it on the next Enter or Resumed.
    /// </summary>
    protected bool isLocked;

    public override void InitializeState()
    {
        InitializeEvents();
        base.InitializeState();
    }

    private void InitializeEvents()
    {
        SetupEvent(resumeItem, ResumeItem_ItemTriggeredEvent);
        SetupEvent(restartItem, RestartItem_ItemTriggeredEvent);
        SetupEvent(exitItem, ExitItem_ItemTriggeredEvent);
        SetupEvent(levelSelectItem, LevelSelectItem_ItemTriggeredEvent);
        SetupEvent(playerSelectItem, PlayerSelectItem_ItemTriggeredEvent);
        SetupEvent(modeSelectItem, ModeSelectItem_ItemTriggeredEvent);
    }

    private void SetupEvent(MenuItemBase menuItem, MenuItemEvent eventToHookup)
    {
        if (menuItem == null)
        {
            return;
        }

        menuItem.ItemTriggeredEvent += eventToHookup;
    }

    #region Events

    protected virtual void ModeSelectItem_ItemTriggeredEvent(MenuItemBase item)
    {
        ResetAndChangeToState(typeof(ModeSelect));
    }

    protected virtual void PlayerSelectItem_ItemTriggeredEvent(MenuItemBase item)
    {
        ResetAndChangeToState(typeof(PlayerSelect));
    }

    protected virtual void LevelSelectItem_ItemTriggeredEvent(MenuItemBase item)
    {
        ResetAndChangeToState(typeof(LevelSelect));
    }

    private void ResetAndChangeToState(System.Type screenToChange)
    {
        RoundWinController.Reset();
        SingletonBase<GameResetter>.Instance.ResetFullGame();
        // The state changes only after the full reset, and the in-game GUI object is hidden last.
        stateManager.ChangeState(screenToChange);
        SetInGameGUIState(false);
    }

    protected virtual void ExitItem_ItemTriggeredEvent(MenuItemBase item)
    {
        PauseConfirmation.ConfirmationType = ConfirmationType.Exit;
        stateManager.SuspendState<PauseConfirmation>();

        SetInGameGUIState(false);
    }

    protected virtual void RestartItem_ItemTriggeredEvent(MenuItemBase item)
    {
        if (isLocked)
        {
            return;
        }

        isLocked = true;

        if (SingletonBase<PlayerOptions>.Instance.IsInChallengeMode)
        {
            stateManager.ChangeState<ChallengePreGameState>();
        }
        else
        {
            PauseConfirmation.ConfirmationType = ConfirmationType.Restart;
            stateManager.SuspendState<PauseConfirmation>();
        }
    }

    private void ResumeItem_ItemTriggeredEvent(MenuItemBase item)
    {
        if (SingletonBase<PlayerOptions>.Instance.IsInChallengeMode)
        {
            // Challenge mode resumes its own play screen and leaves the in-game GUI object as it
            // is.
            stateManager.ResumeState<ChallengePlayScreen>();
        }
        else
        {
            stateManager.ResumeState<GameScreen>();
            SetInGameGUIState(true);
        }
    }

    #endregion Events

    public override void Enter()
    {
        StateEntered();

        // Set before base.Enter; Resumed re-highlights it because the screen was hidden while
        // suspended.
        SelectedMenuItem = resumeItem;

        base.Enter();

        if (PlatformOverlayController.IsOverlayOn)
        {
            // While a platform overlay is on, all active players' controls drive the menu;
            // otherwise only the controllers that paused the game do.
            SetMenuControls(PlayerControlManager.ActivePlayerControls);
        }
        else
        {
            SetMenuControls(PlayerControlManager.GetCurrentPausedControllers());
        }
    }

    public override void Resumed()
    {
        StateEntered();

        base.Resumed();
        Show();

        SelectedMenuItem.Highlight();
    }

    private void StateEntered()
    {
        SetPausedItems(true);

        // timeScale is set directly here, but Exit restores it through TimeController.
        Time.timeScale = 0.00001f;
        isLocked = false;
    }

    public override void Exit()
    {
        SingletonBase<TimeController>.Instance.SetTimeScale(1f);
        base.Exit();
        SetPausedItems(false);

    }

    private void SetInGameGUIState(bool isEnabled)
    {
        if (_InGameGUI != null)
            _InGameGUI.SetActive(isEnabled);
    }

    public override void Suspended()
    {
        Hide();
        base.Suspended();
        // Pausable objects stay paused while another state, such as the confirmation, is suspended
        // over this one.
        SetPausedItems(true);
    }

    private void SetPausedItems(bool pauseState)
    {
        IPausable[] pausableObjects = FindE.FindObjectsOfInterface<IPausable>(this);

        if (pausableObjects != null)
        {
            foreach (IPausable pausable in pausableObjects)
            {
                pausable.OnPause(pauseState);
            }
        }
    }
}
