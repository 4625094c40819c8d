/*
 * Per-player results podium. _PlayerNumber counts from 1 and selects the player settings, costume
 * and score details at index number minus one; the body color tints the podium and the rank
 * shadow. Every step involving the figure is skipped when no figure is assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerResultsObject : BaseScorePodium {
		
	[SerializeField]
	private Player _PlayerDummy;

	[SerializeField]
	private int _PlayerNumber;

	public int PlayerNumber {
		get {
			return _PlayerNumber;
		}
	}

	protected override void Awake () {
		
		if (_PlayerDummy != null) {
			// Remembered world position; MoveDummyPosition keeps its x and z.
			_OriginalDummyPosition = _PlayerDummy.transform.position;
		}

		base.Awake ();
	}

	protected override Dictionary<int, int> GetHeightAmounts() {

		// Rank 1 stands highest at 660, down to rank 4 at 400.
		Dictionary<int, int> heights = new Dictionary<int, int>();
		heights.Add(1, 660);
		heights.Add(2, 520);
		heights.Add(3, 450);
		heights.Add(4, 400);

		return heights;
	}

	protected override void SetupPlayerDummys() {

		if (_PlayerDummy == null) {
			return;
		}

		// Player number 2 reads settings index 1.
		int playerIndex = _PlayerNumber - 1;

		// The figure is activated before its color and costume are applied.
		SetDummyState(true);
		PlayerColors playerColors = PlayerSettingsContainer.GetPlayerSettings(playerIndex)._Color;
		
		_PlayerDummy.ChangeColor(playerColors);

		_PlayerDummy.InitializeCostumes(playerIndex);

		SetTintColor(playerColors.bodyColor);
		
		base.SetupPlayerDummys ();
	}

	protected override void SetDummyState (bool isEnabled) {

		if (_PlayerDummy == null) {
			return;
		}

		_PlayerDummy.gameObject.SetActive (isEnabled);
	}

	public override void SetScoreDetails () {

		if (_ScoreDetails == null) {
			return;
		}

		_ScoreDetails.Show( PlayerNumber - 1);
	}

	protected override Color GetRankShadowColor () {
				
		PlayerColors playerColors = PlayerSettingsContainer.GetPlayerSettings (_PlayerNumber -1)._Color;

		return playerColors.bodyColor;
	}

	protected override void MoveDummyPosition () {

		if(_PlayerDummy != null && _DummyMovementReference != null) {

			// Follows the reference object's height, then pins local x to -55.
			_PlayerDummy.transform.position = new Vector3(_OriginalDummyPosition.x, _DummyMovementReference.transform.position.y, _OriginalDummyPosition.z);

			_PlayerDummy.transform.localPosition = new Vector3(-55, _PlayerDummy.transform.localPosition.y, _PlayerDummy.transform.localPosition.z);
		}
	}
}
