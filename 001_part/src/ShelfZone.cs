/*
 * Destroys any object that enters the trigger unless it is named room.
 */
using UnityEngine;

public class ShelfZone : MonoBehaviour {

    void OnTriggerEnter(Collider other) {
        if(other.gameObject.name.Equals("room")==false)
            Destroy(other.gameObject);
    }
}
