/*
 * Starts loading the scene "MainScene" asynchronously as soon as this object starts.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
    private void Start()
    {
        Application.LoadLevelAsync("MainScene");
    }
}
