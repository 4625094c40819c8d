/*
 * One HUD arrangement holding per-player panels and a heart-drop panel, with its layout type set
 * in the inspector. Initialize numbers the player panels by array position. Show activates the
 * layout and shows either the heart-drop panel alone or the standard per-player panels, depending
 * on the current match type. In the standard view, a panel is shown only when some active player
 * control has a PlayerSlotIndex equal to its index.
 */
using System.Collections;
using UnityEngine;

public class IngameGUILayout : MonoBehaviour
{
    [SerializeField]
    private PlayerGUI[] _PlayerGUIs;

    [SerializeField]
    private HeartDropGUILayout _HeartDropGUIs;

    [SerializeField]
    private GUILayoutType _LayoutType;

    public PlayerGUI[] PlayerGUIs { get { return _PlayerGUIs; } }
    public GUILayoutType LayoutType { get { return _LayoutType; } }

    public void Initialize()
    {
        for (int i = 0; i < _PlayerGUIs.Length; i++)
        {
            // The index is the array position, which ShowStandardGUI compares with
            // PlayerSlotIndex, so reordering the array changes which player owns which panel.
            _PlayerGUIs[i].SetIndex(i);
        }
    }

    public void ShowProperGUI()
    {
        if (MatchTypeController.CurrentMatchType.IngameGUIDisplayType == PlayerGUIDisplayType.HeartDrop)
        {
            SetHeartDropGUIState(true);
            HideAllStandardGUI();
        }
        else
        {
            ShowStandardGUI();
            SetHeartDropGUIState(false);
        }
    }

    private void HideAllStandardGUI()
    {
        foreach (var playerGUI in _PlayerGUIs)
        {
            playerGUI.Hide();
        }
    }

    private void ShowStandardGUI()
    {
        for (int i = 0; i < _PlayerGUIs.Length; i++)
        {
            bool isActive = false;

            // E.g. with active controls in slots 0 and 2, panels 0 and 2 are shown and panels 1
            // and 3 are hidden.
            foreach (var item in PlayerControlManager.ActivePlayerControls)
            {
                if (i == item.PlayerSlotIndex)
                {
                    isActive = true;
                    break;
                }
            }

            if (isActive)
            {
                _PlayerGUIs[i].Show();
            }
            else
            {
                _PlayerGUIs[i].Hide();
            }
        }
    }

    private void SetHeartDropGUIState(bool isActive)
    {
        if (isActive)
        {
            _HeartDropGUIs.Show();
        }
        else
        {
            _HeartDropGUIs.Hide();
        }
    }

    public void Show()
    {
        SetVisualState(true);
        ShowProperGUI();
    }

    public void Hide()
    {
    }

    public void UpdateRoundWins()
    {
        UpdatePlayerGuiRounds();
        UpdateHeartDropModeRounds();
    }

    private void UpdatePlayerGuiRounds()
    {
        foreach (var playerGUI in _PlayerGUIs)
        {
            playerGUI.UpdateRounds();
        }
    }

    private void UpdateHeartDropModeRounds()
    {
        // Heart-drop round information is updated even while that panel is hidden.
        _HeartDropGUIs.UpdateRoundInformation();
    }

    private IEnumerator DelayFullHide()
    {
        foreach (var playerGUI in _PlayerGUIs)
        {
            playerGUI.FadeAndHide();
        }

        yield return new WaitForSeconds(0.5f);
        SetVisualState(false);
    }

    public void SetVisualState(bool isVisible)
    {
        gameObject.SetActive(isVisible);
    }
}
