using UnityEngine;

/// <summary>
/// The level's pause button texture: a tap opens the pause menu.
/// </summary>
public class PauseButton : MonoBehaviour {

    void OnMouseUp() {
        GameObject.Find("room").GetComponent<StartGame>().pauseTheGame();
    }
}
