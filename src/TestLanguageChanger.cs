/*
 * Component whose Update has an empty body, so it does nothing per frame.
 */
using UnityEngine;
using Parse;

public class TestLanguageChanger : MonoBehaviour {

    void Update () {

	}
}
