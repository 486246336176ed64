using UnityEngine;

/// <summary>
/// The on-screen joystick, for play without the gyroscope. While a finger held on the left half of the screen is away from
/// where it touched down, the camera turns at a speed proportional to that offset and to the stored sensitivity percent.
/// Fingers on the right half belong to the shoot button.
/// </summary>
public class JoystickCamera : MonoBehaviour {
    // Degrees per second for each pixel of offset at 100 percent sensitivity.
    private const float speed = 0.5f;
    private Vector2 origin;
    private bool held = false;

    void Update() {
        foreach(Touch toucher in Input.touches) {
            if(toucher.phase==TouchPhase.Began) {
                held = toucher.position.x<Screen.width/2;
                origin = toucher.position;
            } else if(toucher.phase==TouchPhase.Ended) {
                held = false;
            } else if(held) {
                // Slider stores 5 to 100; 50 until it has been moved.
                float sensitivity = PlayerPrefs.HasKey("sensitivity") ? PlayerPrefs.GetInt("sensitivity") : 50;
                float step = speed*(sensitivity/100f)*Time.deltaTime;
                Vector3 angles = transform.eulerAngles;
                transform.eulerAngles = new Vector3(angles.x-(toucher.position.y-origin.y)*step,angles.y+(toucher.position.x-origin.x)*step,0f);
            }
        }
    }
}
