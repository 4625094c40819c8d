/*
 * Yes/No confirmation over the pause menu for quitting or restarting, chosen through the static
 * ConfirmationType set before this state is suspended into. Enter picks the localized question.
 * Yes either moves to the post-game state, or fades out and then resets the world and round wins
 * before starting the level again. lockedIn lets only the first Yes through until the next Enter,
 * while No returns to the pause screen.
 */
using UnityEngine;

public class PauseConfirmation : BaseMenuScreen
{
    public static ConfirmationType ConfirmationType { get; set; }

    [SerializeField]
    private GameTimer gameTimer;

    [SerializeField]
    private MenuItemBase _YesItem;
    [SerializeField]
    private MenuItemBase _NoItem;
    [SerializeField]
    private UILabel _ConfirmationLabel;

    /// <summary>
    /// Reset on every Enter, so each visit accepts exactly one Yes.
    /// </summary>
    private bool lockedIn = false;

    public override void InitializeState()
    {
        if (_YesItem != null)
        {
            _YesItem.ItemTriggeredEvent += YesButtonPresesed;
        }

        if (_NoItem != null)
        {
            _NoItem.ItemTriggeredEvent += NoButtonPresed;
        }

        DelayHide = false;

        base.InitializeState();
    }

    public override void Enter()
    {
        lockedIn = false;

        switch (ConfirmationType)
        {
            case ConfirmationType.Exit:
                {
                    // Any other ConfirmationType value leaves the label's previous text.
                    _ConfirmationLabel.text = Localization.Get("Menu_AreYouSureQuit");
                    break;
                }
            case ConfirmationType.Restart:
                {
                    _ConfirmationLabel.text = Localization.Get("Menu_AreYouSureRestart");
                    break;
                }
        }

        base.Enter();
    }

    protected virtual void FadeOutComplete()
    {
        SingletonBase<WorldManager>.Instance.Reset();
        RoundWinController.Reset();

        // Runs only once the fade-out completes, so the world reset happens while the screen is
        // covered.
        SingletonBase<LevelLoader>.Instance.StartNextLevel(gameTimer);
    }

    protected virtual void YesButtonPresesed(MenuItemBase item)
    {
        if (!lockedIn)
        {
            switch (ConfirmationType)
            {
                case ConfirmationType.Exit:
                    {
                        stateManager.ChangeState<PostGameState>();
                        break;
                    }
                case ConfirmationType.Restart:
                    SingletonBase<TransitionEffectScreen>.Instance.FadeOut(FadeOutComplete);
                    break;
            }

            lockedIn = true;

            // SFX
            SingletonBase<SFXManager>.Instance.PlaySound("SFX_UISelectOption", 1f, false);
        }
    }

    protected virtual void NoButtonPresed(MenuItemBase item)
    {
        // SFX
        SingletonBase<SFXManager>.Instance.PlaySound("SFX_UISelectOption", 1f, false);

        stateManager.ResumeState<PauseScreen>();
    }
}
