/*
 * Switches a fullscreen start to an 800×600 window and quits the application on request.
 */
using UnityEngine;

public class Exit : MonoBehaviour {

    private void Awake() {
        if (Screen.fullScreen) {
            Screen.SetResolution(800, 600, false);
        }
    }

    public void ApplicationExit() {
        Application.Quit();
    }
}
