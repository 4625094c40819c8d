using UnityEngine;

/// <summary>
/// This component holds no logic, so attaching it changes nothing.
/// </summary>
public class DisableOnPlatform : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
    
    void OnEnable ()
    {
    }
}
