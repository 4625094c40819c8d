/*
 * Options menu that mirrors GameOptions into its toggles and writes each toggle change back to
 * GameOptions, saving user data on exit. Its panels sit in a linked list built from the inspector
 * array. Entering always returns to the first panel, and the leaderboard-right input cycles to the
 * next one, wrapping at the end. Initialize seeds the toggles and sets up the language, layout and
 * ghost-transparency controls and the InControl manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class OptionsScreen : BaseMenuScreen
{
    [SerializeField]
    private OptionsPanel[] _OptionPanels;

    [SerializeField]
    private UIToggle _AllowPauseToggle;

    [SerializeField]
    private UIToggle _AllowSlowmoToggle;

    [SerializeField]
    private UIToggle _AllowCameraShakeToggle;

    [SerializeField]
    private UIToggle _FullScreenToggle;

    [SerializeField]
    private UIToggle _EffectEnabledToggle;

    [SerializeField]
    private UIToggle _XInputEnabledToggle;

    [SerializeField]
    private GhostTransparencySelector _GhostTransparency;

    [SerializeField]
    private LanguageSelector _LanguageSelector;

    [SerializeField]
    private GuiLayoutSelector _GUISelector;

    private LinkedListNode<OptionsPanel> _CurrentlySelectedPanel;
    private LinkedList<OptionsPanel> _OptionPanelsList = new LinkedList<OptionsPanel>();

    [SerializeField]
    private InControl.InControlManager _InputManager;

    public override void InitializeState()
    {
        CreatedOptionsLinkedList();
        base.InitializeState();
    }

    public void Initialize()
    {
        // Seeds each toggle from the saved options; changes after that flow the other way, through
        // the *Toggled handlers.
        _AllowPauseToggle.startsActive = GameOptions.AllowPause;
        _AllowSlowmoToggle.startsActive = GameOptions.AllowSlowMo;
        _AllowCameraShakeToggle.startsActive = GameOptions.AllowCameraShake;
        _EffectEnabledToggle.startsActive = GameOptions.AllowScreenEffects;
        _FullScreenToggle.startsActive = GameOptions.IsFullScreen;
        _XInputEnabledToggle.startsActive = GameOptions.EnableXInput;

        _LanguageSelector.Initialize();
        _GUISelector.Initialize();

        _InputManager.Setup();

        _GhostTransparency.SetSliderValue();
    }

    private void CreatedOptionsLinkedList()
    {
        foreach (var panel in _OptionPanels)
        {
            _OptionPanelsList.AddLast(panel);
        }

        // Runs during initialization while _CurrentlySelectedPanel is still null, so no menu item
        // is unselected on this first call.
        ShowFirstPanel();
    }

    private void ShowFirstPanel()
    {
        if (_CurrentlySelectedPanel != null)
        {
            // On later calls, the shown panel is hidden and its item unselected before jumping
            // back to the first panel. An empty panel array leaves First null.
            selectedMenuItem.UnSelect();
            _CurrentlySelectedPanel.Value.Hide();
        }

        _CurrentlySelectedPanel = _OptionPanelsList.First;
        _CurrentlySelectedPanel.Value.Show();
    }

    public override void Enter()
    {
        ShowFirstPanel();

        base.Enter();
    }

    public override void Exit()
    {
        base.Exit();
        // User data is saved after the base exit, every time the screen is left.
        UserSaving.Save();
    }

    public override void ExitStatePressed()
    {
        stateManager.ChangeState<TitleScreen>();
        base.ExitStatePressed();
    }

    public void AllowPauseToggled()
    {
        GameOptions.AllowPause = _AllowPauseToggle.value;
    }

    public void AllowSlowmoToggled()
    {
        GameOptions.AllowSlowMo = _AllowSlowmoToggle.value;
    }

    public void AllowCameraShakeToggled()
    {
        GameOptions.AllowCameraShake = _AllowCameraShakeToggle.value;
    }

    public void FullScreenToggled()
    {
        GameOptions.IsFullScreen = _FullScreenToggle.value;
    }

    public void EffectsEnabledToggled()
    {
        GameOptions.AllowScreenEffects = _EffectEnabledToggle.value;
        PostEffectController.SetEffectEnabled(GameOptions.AllowScreenEffects);
    }

    public void EnableXInputToggled()
    {
        GameOptions.EnableXInput = _XInputEnabledToggle.value;
        // The input manager is set up again so the XInput choice takes effect at once.
        _InputManager.Setup();
    }

    public override void UpdateState()
    {
        if (PlayerControlManager.CheckButtonPress((playerControl) => playerControl.CheckLeaderboardRight()))
        {
            ChangeToNextOptionsPanel();
        }

        base.UpdateState();
    }

    private void ChangeToNextOptionsPanel()
    {
        selectedMenuItem.UnSelect();
        _CurrentlySelectedPanel.Value.Hide();

        // Wraps from the last panel back to the first, e.g. with three panels the order is 0, 1,
        // 2, 0.
        _CurrentlySelectedPanel = CircularLinkedList.NextOrFirst(_CurrentlySelectedPanel);

        _CurrentlySelectedPanel.Value.Show();

        // Selection moves to the item the new panel reports, so menu input then acts on that
        // panel.
        SelectedMenuItem = _CurrentlySelectedPanel.Value.GetCurrentSelectedItem();
    }
}
