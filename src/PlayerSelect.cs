using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The versus player select screen: one PlayerReadyUp slot per player, up to
/// PlayerManager.MaxPlayers. Each keyboard layout or gamepad runs the slot it joined with its own
/// buttons:
/// - unjoined: its add button joins the first free slot;
/// - PlayerJoinedState: start goes on to the costume panel, the controls button shows its controls
///   (again, or remove, to come back), remove leaves the slot;
/// - PlayerCostumeState: up and down move through the rows, left and right step the colour (or team)
///   and costume; start readies up, remove goes back;
/// - PlayerReadyState: remove unreadies; once every joined slot is ready and the match can start,
///   start goes on to level select.
/// Any control's AI buttons add a computer player to the first free slot or take the last one away;
/// the team button of a control that has not joined turns team play on or off. Back, with no person
/// joined, returns to mode select. The choices are kept in PlayerSettingsContainer, so the slots are
/// found as they were when the screen is entered again.
/// </summary>
public class PlayerSelect : BasePlayerSelect
{
    private const float MenuAxisThreshold = 0.75f;

    [SerializeField]
    private AllPlayersReadyObject _AllPlayersReadyObject;

    private PlayerReadyUp[] _Slots;

    /// <summary>
    /// A joined player pressed start this frame.
    /// </summary>
    private bool _StartPressed;

    public override void InitializeState()
    {
        _Slots = GetComponentsInChildren<PlayerReadyUp>(true)
            .OrderBy(slot => slot.PlayerIndex)
            .Take(PlayerManager.MaxPlayers)
            .ToArray();
        base.InitializeState();
    }

    /// <summary>
    /// Slots whose control is no longer joined (everyone was cleared on the title screen) are
    /// emptied; the others keep their state, and their selected row is highlighted again after the
    /// menu reset.
    /// </summary>
    public override void Enter()
    {
        base.Enter();

        foreach (PlayerReadyUp slot in _Slots)
        {
            if (slot.PlayerControl == null)
            {
                continue;
            }

            if (!PlayerControlManager.ActivePlayerControls.Contains(slot.PlayerControl))
            {
                ClearSlot(slot);
            }
            else if (slot.CurrentSelectedItem != null)
            {
                slot.CurrentSelectedItem.Highlight();
            }
        }

        _AllPlayersReadyObject.Hide();
    }

    public override void Exit()
    {
        _AllPlayersReadyObject.Hide();
        base.Exit();
    }

    public override void UpdateState()
    {
        if (PlatformOverlayController.IsOverlayOn)
        {
            return;
        }

        if (UpdateSlots())
        {
            // The screen is being left.
            return;
        }

        UpdateComputerPlayers();
        UpdateTeamMode();

        if (!IsAnyPersonJoined() && IsBackPressed())
        {
            ReturnToModeSelect();
            return;
        }

        UpdateAllPlayersReadyObject();

        base.UpdateState();
    }

    /// <summary>
    /// A match needs two players or more; in team play they must not all be on one team.
    /// </summary>
    protected override bool CanStart()
    {
        List<PlayerReadyUp> joinedSlots = _Slots.Where(IsJoined).ToList();
        if (joinedSlots.Count < 2)
        {
            return false;
        }

        if (PlayerSettingsContainer.IsInTeamMode)
        {
            return joinedSlots.Select(slot => slot.Settings._Team).Distinct().Count() > 1;
        }

        return true;
    }

    private void ContinueToNextScreen()
    {
        SingletonBase<SFXManager>.Instance.PlaySound("SFX_UI_Screenswap");
        stateManager.ChangeState<LevelSelect>();
    }

    private void ReturnToModeSelect()
    {
        foreach (PlayerReadyUp slot in _Slots)
        {
            if (IsComputerSlot(slot))
            {
                ClearSlot(slot);
            }
        }

        SingletonBase<SFXManager>.Instance.PlaySound("SFX_UI_Screenswap");
        stateManager.ChangeState<ModeSelect>();
    }

    #region Slots

    /// <summary>
    /// Joins the controls that pressed add, then runs each person's slot. The team button is not
    /// read in a frame where someone pressed start (the keyboard's start and team buttons can be
    /// the same key). True when the screen is being left.
    /// </summary>
    private bool UpdateSlots()
    {
        _StartPressed = false;
        HashSet<PlayerReadyUp> joinedThisFrame = new HashSet<PlayerReadyUp>();

        foreach (IPlayerControl control in PlayerControlManager.PossiblePlayerControls)
        {
            if (PlayerControlManager.ActivePlayerControls.Contains(control) || !control.CheckPlayerScreenAdd())
            {
                continue;
            }

            PlayerReadyUp freeSlot = GetFreeSlot();
            if (freeSlot == null)
            {
                break;
            }

            JoinSlot(freeSlot, control);
            joinedThisFrame.Add(freeSlot);
        }

        foreach (PlayerReadyUp slot in _Slots)
        {
            if (!IsPersonSlot(slot) || joinedThisFrame.Contains(slot))
            {
                continue;
            }

            if (UpdateSlot(slot))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// One person's buttons in the state their slot is in. True when the screen is being left.
    /// </summary>
    private bool UpdateSlot(PlayerReadyUp slot)
    {
        IPlayerControl control = slot.PlayerControl;
        string stateName = slot.GetCurrentStateName();

        if (stateName == typeof(PlayerShowControlState).Name)
        {
            if (control.CheckPlayerScreenControls() || control.CheckPlayerScreenRemove())
            {
                slot.ResumeState<PlayerJoinedState>();
            }
        }
        else if (stateName == typeof(PlayerJoinedState).Name)
        {
            if (control.CheckPlayerScreenRemove())
            {
                LeaveSlot(slot);
            }
            else if (control.CheckPlayerScreenControls())
            {
                slot.SuspendState<PlayerShowControlState>();
            }
            else if (control.CheckPlayerScreenStart())
            {
                _StartPressed = true;
                SingletonBase<SFXManager>.Instance.PlaySound("SFX_UISelectOption");
                slot.ChangeState<PlayerCostumeState>();
            }
            else
            {
                UpdateSlotMenu(slot);
            }
        }
        else if (stateName == typeof(PlayerCostumeState).Name)
        {
            if (control.CheckPlayerScreenRemove())
            {
                slot.ChangeState<PlayerJoinedState>();
            }
            else if (control.CheckPlayerScreenStart())
            {
                _StartPressed = true;
                SingletonBase<SFXManager>.Instance.PlaySound("SFX_UISelectOption");
                slot.ChangeState<PlayerReadyState>();
            }
            else
            {
                UpdateSlotMenu(slot);
            }
        }
        else if (stateName == typeof(PlayerReadyState).Name)
        {
            if (control.CheckPlayerScreenRemove())
            {
                slot.ChangeState<PlayerCostumeState>();
            }
            else if (control.CheckPlayerScreenStart())
            {
                _StartPressed = true;
                if (AreAllPlayersReady() && CanStart())
                {
                    ContinueToNextScreen();
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Up and down move the slot's selection to the linked row; left and right go to the selected
    /// row as "OnSelect", which steps its value.
    /// </summary>
    private void UpdateSlotMenu(PlayerReadyUp slot)
    {
        MenuItemBase selectedItem = slot.CurrentSelectedItem;
        if (selectedItem == null)
        {
            return;
        }

        IPlayerControl control = slot.PlayerControl;

        float vertical;
        if (control.CheckMenuVerticalAxis(out vertical) && Mathf.Abs(vertical) > MenuAxisThreshold)
        {
            MenuItemBase nextItem = selectedItem.GetLinkedItem(vertical > 0 ? KeyCode.UpArrow : KeyCode.DownArrow);
            if (nextItem != null)
            {
                selectedItem.Unhighlight();
                slot.CurrentSelectedItem = nextItem;
                selectedItem = nextItem;
            }
        }

        float horizontal;
        if (control.CheckMenuHorizontalAxis(out horizontal) && Mathf.Abs(horizontal) > MenuAxisThreshold)
        {
            KeyCode key = horizontal > 0 ? KeyCode.RightArrow : KeyCode.LeftArrow;
            selectedItem.SendMessage("OnSelect", key, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// The slot takes the control, which gets the slot's index, and a colour (or, in team play, a
    /// team colour) straight away.
    /// </summary>
    private void JoinSlot(PlayerReadyUp slot, IPlayerControl control)
    {
        PlayerControlManager.AddNewPlayerControl(control, slot.PlayerIndex);
        slot.PlayerControl = control;
        slot.Settings._PlayerType = PlayerType.Human;

        SetupPersonSettings(slot);

        SingletonBase<SFXManager>.Instance.PlaySound("SFX_UISelectOption");
        slot.ChangeState<PlayerJoinedState>();
    }

    private void LeaveSlot(PlayerReadyUp slot)
    {
        SingletonBase<SFXManager>.Instance.PlaySound("SFX_UI_Screenswap");
        ClearSlot(slot);
    }

    /// <summary>
    /// The rows of a person's slot for the current mode, colour before costume (by their order),
    /// are set up and told that the player was added.
    /// </summary>
    private void SetupPersonSettings(PlayerReadyUp slot)
    {
        PlayerSettingsType colorType = PlayerSettingsContainer.IsInTeamMode ? PlayerSettingsType.Team : PlayerSettingsType.Color;
        foreach (PlayerSettingsItem item in GetSettingsItems(slot))
        {
            if (item.ItemType == colorType || item.ItemType == PlayerSettingsType.Costume)
            {
                item.Setup();
                item.OnPlayerAdd();
            }
        }
    }

    /// <summary>
    /// Every row of the slot gives its colour back and forgets the player.
    /// </summary>
    private void ReleaseSettings(PlayerReadyUp slot)
    {
        foreach (PlayerSettingsItem item in GetSettingsItems(slot))
        {
            item.OnPlayerRemove();
            item.Reset(false);
            item.RemoveSettings();
        }
    }

    /// <summary>
    /// Empties a slot: its colour and costume are given up, its control leaves the game and the
    /// slot waits for a player again.
    /// </summary>
    private void ClearSlot(PlayerReadyUp slot)
    {
        ReleaseSettings(slot);

        PlayerSettings settings = slot.Settings;
        settings._Color = null;
        settings._PlayerType = PlayerType.Human;
        PlayerSettingsContainer.ResetPlayerCostumes(slot.PlayerIndex);

        PlayerControlManager.RemovePlayerControl(slot.PlayerControl);
        slot.PlayerControl = null;
        slot.ChangeState<UnjoinedState>();
    }

    private IEnumerable<PlayerSettingsItem> GetSettingsItems(PlayerReadyUp slot)
    {
        return slot.GetComponentsInChildren<PlayerSettingsItem>(true).OrderBy(item => item.Order);
    }

    private PlayerReadyUp GetFreeSlot()
    {
        return _Slots.FirstOrDefault(slot => !IsJoined(slot));
    }

    private static bool IsJoined(PlayerReadyUp slot)
    {
        return slot.PlayerControl != null;
    }

    private static bool IsComputerSlot(PlayerReadyUp slot)
    {
        return IsJoined(slot) && slot.PlayerControl.ControllerType == AssignedControlType.AI;
    }

    private static bool IsPersonSlot(PlayerReadyUp slot)
    {
        return IsJoined(slot) && slot.PlayerControl.ControllerType != AssignedControlType.AI;
    }

    private bool IsAnyPersonJoined()
    {
        return _Slots.Any(IsPersonSlot);
    }

    /// <summary>
    /// Every joined slot is ready (computer players are ready as they join), and a person is among
    /// them to start the match.
    /// </summary>
    private bool AreAllPlayersReady()
    {
        if (!IsAnyPersonJoined())
        {
            return false;
        }

        foreach (PlayerReadyUp slot in _Slots)
        {
            if (!IsJoined(slot))
            {
                continue;
            }

            string readyStateName = IsComputerSlot(slot) ? typeof(AIReadyState).Name : typeof(PlayerReadyState).Name;
            if (slot.GetCurrentStateName() != readyStateName)
            {
                return false;
            }
        }

        return true;
    }

    private bool IsBackPressed()
    {
        foreach (IPlayerControl control in _MenuControls)
        {
            if (control.CheckBackButton())
            {
                return true;
            }
        }

        return false;
    }

    private void UpdateAllPlayersReadyObject()
    {
        bool isReady = AreAllPlayersReady() && CanStart();
        if (isReady && !_AllPlayersReadyObject.IsShowing)
        {
            _AllPlayersReadyObject.Show();
        }
        else if (!isReady && _AllPlayersReadyObject.IsShowing)
        {
            _AllPlayersReadyObject.Hide();
        }
    }

    #endregion Slots

    #region Computer players

    private void UpdateComputerPlayers()
    {
        if (PlayerControlManager.CheckButtonPress(control => control.CheckAIAdd()))
        {
            AddComputerPlayer();
        }
        else if (PlayerControlManager.CheckButtonPress(control => control.CheckAIRemove()))
        {
            RemoveComputerPlayer();
        }
    }

    /// <summary>
    /// AIReadyState gives the computer its colour or team as it is shown.
    /// </summary>
    private void AddComputerPlayer()
    {
        PlayerReadyUp freeSlot = GetFreeSlot();
        if (freeSlot == null)
        {
            return;
        }

        AIControl control = new AIControl();
        PlayerControlManager.AddNewPlayerControl(control, freeSlot.PlayerIndex);
        freeSlot.PlayerControl = control;
        freeSlot.Settings._PlayerType = PlayerType.Computer;

        SingletonBase<SFXManager>.Instance.PlaySound("SFX_UISelectOption");
        freeSlot.ChangeState<AIReadyState>();
    }

    /// <summary>
    /// The computer player in the highest slot leaves.
    /// </summary>
    private void RemoveComputerPlayer()
    {
        PlayerReadyUp computerSlot = _Slots.LastOrDefault(IsComputerSlot);
        if (computerSlot == null)
        {
            return;
        }

        SingletonBase<SFXManager>.Instance.PlaySound("SFX_UI_Screenswap");
        ClearSlot(computerSlot);
    }

    #endregion Computer players

    #region Team mode

    /// <summary>
    /// Only controls that have not joined turn team play on or off, as the joined ones use the
    /// same buttons in their panels.
    /// </summary>
    private void UpdateTeamMode()
    {
        if (_StartPressed)
        {
            return;
        }

        foreach (IPlayerControl control in PlayerControlManager.PossiblePlayerControls)
        {
            if (!PlayerControlManager.ActivePlayerControls.Contains(control) && control.CheckToggleTeamMode())
            {
                ToggleTeamMode();
                return;
            }
        }
    }

    /// <summary>
    /// Every joined slot gives back the colour of the old mode and takes one of the new: people go
    /// back to their joined panel (unready), computer players show their panel again with a colour
    /// or a team.
    /// </summary>
    private void ToggleTeamMode()
    {
        foreach (PlayerReadyUp slot in _Slots)
        {
            if (IsJoined(slot))
            {
                ReleaseSettings(slot);
            }
        }

        PlayerSettingsContainer.IsInTeamMode = !PlayerSettingsContainer.IsInTeamMode;
        SingletonBase<SFXManager>.Instance.PlaySound("SFX_UI_AdjustCostumeOrColour");

        foreach (PlayerReadyUp slot in _Slots)
        {
            if (IsPersonSlot(slot))
            {
                SetupPersonSettings(slot);
                slot.ChangeState(typeof(PlayerJoinedState).Name, true);
            }
            else if (IsComputerSlot(slot))
            {
                slot.ChangeState(typeof(AIReadyState).Name, true);
            }
        }
    }

    #endregion Team mode
}
