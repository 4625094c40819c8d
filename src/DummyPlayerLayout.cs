/*
 * Named arrangement that copies its position markers' local positions onto player figures by
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

public class DummyPlayerLayout : MonoBehaviour {
	
	[SerializeField]
	private DummyPlayerLayoutType _LayoutType;

	[SerializeField]
	private Transform[] _DummyPositions;

	public DummyPlayerLayoutType LayoutType {
		get { 
			return _LayoutType; 
		}
	}

	public void SetupDummyPositions (List<PlayerDummy> playerDummys) {

		// The figure list needs at least as many entries as there are markers.
		for (int i = 0; i < _DummyPositions.Length; i++) {
			playerDummys[i].transform.localPosition = _DummyPositions[i].localPosition;
		}
	}
}
