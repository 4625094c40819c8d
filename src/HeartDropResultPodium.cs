/*
 * Heart drop results podium tinted with one serialized color, which is also used for the rank
 * shadow; it has two height entries and takes its score index from its podium type.
 */
using UnityEngine;

using System.Collections.Generic;

public class HeartDropResultPodium : BaseScorePodium {

	[SerializeField]
	private Color _TintColor;

	[SerializeField]
	private HeartDropPlayerPointType _PodiumType;

	protected override Dictionary<int, int> GetHeightAmounts() {

		Dictionary<int, int> heights = new Dictionary<int, int>();
		heights.Add(1, 560);
		heights.Add(2, 450);

		return heights;
	}

	public override void SetScoreDetails() {

		// The enum value minus one gives a zero-based index, so an enum value of 1 shows index 0.
		_ScoreDetails.Show ( (int)_PodiumType -1);
	}

	protected override void SetupPlayerDummys () {
		
		SetTintColor(_TintColor);

		base.SetupPlayerDummys ();
	}

	protected override void SetDummyState (bool isEnabled) {
		
		base.SetDummyState (isEnabled);
	}

	protected override Color GetRankShadowColor () {
		return _TintColor;
	}

	protected override void MoveDummyPosition () {
		base.MoveDummyPosition ();
	}
}
