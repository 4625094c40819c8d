/*
 * Heart drop podium whose dummy is a group of player figures. It sets them up before the base
 * podium does, hides them when disabled, and places the group itself instead of calling the base
 * movement.
 */
using UnityEngine;

public class NarwhalsPodium : HeartDropResultPodium {

	[SerializeField]
	private NarwhalsPodiumDummy _NarwhalsPodiumDummy;

	protected override void Awake () {
		_OriginalDummyPosition = _NarwhalsPodiumDummy.transform.position;

		base.Awake ();
	}

	protected override void SetupPlayerDummys () {

		_NarwhalsPodiumDummy.SetupDummys();
 		
		base.SetupPlayerDummys ();
	}

	protected override void SetDummyState (bool isEnabled) {

		if (!isEnabled) {
			_NarwhalsPodiumDummy.HideDummys();
		}

		base.SetDummyState (isEnabled);
	}

	protected override void MoveDummyPosition () {

		if(_NarwhalsPodiumDummy != null && _DummyMovementReference != null) {

			// Keeps the remembered x and z, follows the reference's height, then pins local x to
			// -55.
			_NarwhalsPodiumDummy.transform.position = new Vector3(_OriginalDummyPosition.x, _DummyMovementReference.transform.position.y, _OriginalDummyPosition.z);			
			_NarwhalsPodiumDummy.transform.localPosition = new Vector3(-55, _NarwhalsPodiumDummy.transform.localPosition.y, _NarwhalsPodiumDummy.transform.localPosition.z);
		}

	}
}
