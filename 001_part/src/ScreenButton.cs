/*
 * Handles taps on text-mesh menu items. A press tints the text yellow, and the release acts on
 * whichever named item this is, then turns the text white again. Start and back load a level
 * behind a loading screen, and resume, audio and controls pass the press to the room's StartGame.
 */
using UnityEngine;

public class ScreenButton : MonoBehaviour {
    private bool loading = false;

    void Start() {
    }

    void OnMouseDown() {
        gameObject.GetComponent<TextMesh>().color = Color.yellow;
    }

    void OnMouseUp() {
        // loading stops a second release from starting another level load while one is running;
        // resume, audio and controls never set it.
        if(loading==true)
            return;
        // Each branch identifies this button by comparing it with the object that Find returns for
        // that name.
        if(gameObject==GameObject.Find("StartGame")) {
            loading = true;
            GameObject.Find("room").GetComponent<StartScreen>().showLoadingScreen();
            // The target level index comes from the GoingToLevel preference, and the interstitial
            // is requested right after the load call.
            Application.LoadLevel(PlayerPrefs.GetInt("GoingToLevel"));
            GameObject.Find("Camera").GetComponent<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
        } else if(gameObject==GameObject.Find("Back")) {
            loading = true;
            GameObject.Find("room").GetComponent<StartScreen>().showLoadingScreen();
            Application.LoadLevel(0);
        } else if(gameObject==GameObject.Find("resume")) {
            GameObject.Find("room").GetComponent<StartGame>().resumePressed();
        } else if(gameObject==GameObject.Find("audioon")) {
            GameObject.Find("room").GetComponent<StartGame>().audioPressed();
        } else if(gameObject==GameObject.Find("controls")) {
            GameObject.Find("room").GetComponent<StartGame>().controlsPressed();
        } else if(gameObject==GameObject.Find("quit") || gameObject==GameObject.Find("quit2") || gameObject==GameObject.Find("tryagain")) {
            loading = true;
            // The pause menu and the end screen stop time and audio, which would carry into the next level.
            GameObject.Find("room").GetComponent<StartGame>().resumePressed();
            // tryagain reloads the current level, while quit and quit2 go back to level 0.
            Application.LoadLevel(gameObject.name.Equals("tryagain") ? Application.loadedLevel : 0);
        }
        gameObject.GetComponent<TextMesh>().color = Color.white;
    }

    void Update() {
    }
}
