/*
 * Costume-screen state that shows exactly one of two colour selectors: the team one in team mode
 * outside challenge mode, and the plain one otherwise. It runs the chosen selector's Setup and
 * shows the base objects. It then relinks menu navigation, unhighlights the old selection and
 * makes the chosen selector current.
 */
using UnityEngine;

public class PlayerCostumeState : BaseReadyUpState
{
    [SerializeField]
    private MenuItemBase _ColorSelector;

    [SerializeField]
    private MenuItemBase _TeamColorSelector;

    [SerializeField]
    private MenuItemLinker _Linker;

    public override void Show ()
    {
        MenuItemBase linkColorSelector;
		if (PlayerSettingsContainer.IsInTeamMode && !SingletonBase<PlayerOptions>.Instance.IsInChallengeMode)
        {
            linkColorSelector = _TeamColorSelector;
            // The active state is toggled before Setup because activating runs the selector's
            // OnEnable. Deactivating a PlayerSelectTeam runs its OnDisable, which gives up its
            // team colour.
            _ColorSelector.gameObject.SetActive(false);
            _TeamColorSelector.gameObject.SetActive(true);
        }
        else
        {
            linkColorSelector = _ColorSelector;
            _ColorSelector.gameObject.SetActive(true);
            _TeamColorSelector.gameObject.SetActive(false);
        }

        PlayerSettingsItem settingsItem = linkColorSelector.GetComponent<PlayerSettingsItem>();
        if (settingsItem != null)
        {
            settingsItem.Setup();
        }

        base.Show();
        _Linker.LinkMenuItems();

        // The old selection is unhighlighted before the colour selector replaces it as the current
        // item.
        ResetParentSelectedItem();
        _ParentItem.CurrentSelectedItem = linkColorSelector;
    }

    private void ResetParentSelectedItem()
    {
        if (_ParentItem.CurrentSelectedItem != null)
        {
            _ParentItem.CurrentSelectedItem.Unhighlight();
        }
    }
}
