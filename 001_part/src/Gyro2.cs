using UnityEngine;

/// <summary>
/// Turns its camera by the gyroscope's rotation rate each frame, so the view follows the phone.
/// </summary>
public class Gyro2 : MonoBehaviour {

    void Awake() {
        Input.gyro.enabled = true;
    }

    void Update() {
        // The rate is in radians per second, about the gyroscope's right-handed axes.
        Vector3 rate = Input.gyro.rotationRateUnbiased;
        transform.Rotate(new Vector3(-rate.x,-rate.y,rate.z)*(Time.deltaTime*57.29578f));
    }
}
