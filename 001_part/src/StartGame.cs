/*
 * Abstract game controller on the room object; Player and ScreenButton call these hooks for input
 * mode, hits, pause and settings.
 */
using UnityEngine;

public abstract class StartGame : MonoBehaviour {
    public Material ticked;
    public Material unticked;

    public abstract bool getGyro();
    public abstract void hitObject(GameObject g);
    public abstract void pauseTheGame();
    public abstract void resumePressed();
    public abstract void audioPressed();
    public abstract void controlsPressed();
}
