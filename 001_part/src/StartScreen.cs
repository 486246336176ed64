using UnityEngine;

/// <summary>
/// The start screen: its loading screen, which the scene hands it hidden, shows once a level starts loading.
/// </summary>
public class StartScreen : MonoBehaviour {
    public GameObject loadingScreen;

    public void showLoadingScreen() {
        loadingScreen.SetActive(true);
    }
}
