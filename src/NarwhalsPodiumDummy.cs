/*
 * Holds a list of player figures and the layouts found among its children. SetupDummys colors and
 * dresses each figure from the player settings at its list index and activates only as many
 * figures as there are active or defeated players. It then positions them with the layout matching
 * that count.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class NarwhalsPodiumDummy : MonoBehaviour {

	[SerializeField]
	private List<PlayerDummy> _PlayerDummys;

	private List<DummyPlayerLayout> _DummyLayouts;

	private void Awake() {

		_DummyLayouts = new List<DummyPlayerLayout>(GetComponentsInChildren<DummyPlayerLayout>());
	}

	public void SetupDummys() {

		for (int i = 0; i < _PlayerDummys.Count; i++) {

			int settingIndex = i;
			PlayerDummy dummy = _PlayerDummys[i];
			Player player = dummy.GetComponent<Player>();

			if ( i < PlayerManager.ActiveAndDefeatedPlayers.Count ) {
				player.gameObject.SetActive(true);
			}

			PlayerColors playerColors = PlayerSettingsContainer.GetPlayerSettings(settingIndex)._Color;
			
			player.ChangeColor(playerColors);

			player.InitializeCostumes(settingIndex);
		}

		// The player count is cast straight to the layout type, so a child layout must exist for
		// each possible count; otherwise Find returns null.
		ChooseLayout((DummyPlayerLayoutType)PlayerManager.ActiveAndDefeatedPlayers.Count);
	}

	public void HideDummys() {

		foreach (PlayerDummy dummy in _PlayerDummys) {

			dummy.gameObject.SetActive (false);
		}
	}

	public void ChooseLayout(DummyPlayerLayoutType layoutType) {

		DummyPlayerLayout layoutToUse = _DummyLayouts.Find ( (DummyPlayerLayout layout) => {
			
			return layout.LayoutType == layoutType;
		});

		layoutToUse.SetupDummyPositions(_PlayerDummys);
	}
}
