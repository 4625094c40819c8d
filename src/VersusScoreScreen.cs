/*
 * Component with empty Start and Update methods and no other behavior.
 */
using UnityEngine;

public class VersusScoreScreen : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
