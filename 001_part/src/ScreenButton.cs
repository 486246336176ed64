using UnityEngine;

public class ScreenButton : MonoBehaviour {
    private bool loading = false;

    void Start() {
    }

    /// <summary>
    /// Highlights the text while pressed; release restores white.
    /// </summary>
    void OnMouseDown() {
        gameObject.GetComponent<TextMesh>().color = Color.yellow;
    }

    void OnMouseUp() {
        // Blocks a second level load from repeated taps while one is already in progress.
        if(loading==true)
            return;
        if(gameObject==GameObject.Find("StartGame")) {
            loading = true;
            GameObject.Find("room").GetComponent<StartScreen>().showLoadingScreen();
            // The level to load is the index stored in GoingToLevel.
            Application.LoadLevel(PlayerPrefs.GetInt("GoingToLevel"));
            GameObject.Find("Camera").GetComponent<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
        } else if(gameObject==GameObject.Find("Back")) {
            loading = true;
            GameObject.Find("room").GetComponent<StartScreen>().showLoadingScreen();
            Application.LoadLevel(0);
        }
        gameObject.GetComponent<TextMesh>().color = Color.white;
    }

    void Update() {
    }
}
