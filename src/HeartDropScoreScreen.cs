/*
 * Heart drop results screen with two podiums, gamepad and narwhals, which it ranks, shows, hides
 * and resets together.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeartDropScoreScreen : BaseScoreScreen {

	[SerializeField]
	private HeartDropResultPodium _GamepadPodium;

	[SerializeField]
	private NarwhalsPodium _NarwhalsPodium;

	protected override void ShowResultObjects () {
		
		Dictionary<int, int> rankings = GetRankings();

		// Rankings must contain keys 0 and 1; key 0 goes to the gamepad podium and key 1 to the
		// narwhals.
		_GamepadPodium.Rank = rankings[0];
		_NarwhalsPodium.Rank = rankings[1];

		_GamepadPodium.Show();
		_NarwhalsPodium.Show();
	}

	protected override void HideResultObjects () {
		
		_GamepadPodium.Hide();
		_NarwhalsPodium.Hide();
	}

	protected override void ResetResultObjects () {

		_GamepadPodium.Reset();
		_NarwhalsPodium.Reset();
	}
}
