using UnityEngine;

/// <summary>
/// A target. Until it is hit, and unless it is in free fall, it rides on its spawn point each frame, so it turns with the
/// table and moves with the shelf. A hit frees its Rigidbody, pushes it off and returns its value.
/// </summary>
public class TableObject : MonoBehaviour {
    // The band of points the target belongs to: 10, 20, 50, 80, 100 or 150.
    public int value;
    public bool freefall = false;
    private Transform spawn;
    private bool isHit = false;

    public void setSpawn(Transform t) {
        spawn = t;
    }

    /// <summary>
    /// The push is the level's vector, given as an impulse.
    /// </summary>
    public int hit(Vector3 push) {
        isHit = true;
        Rigidbody body = GetComponent<Rigidbody>();
        body.constraints = RigidbodyConstraints.None;
        body.useGravity = true;
        body.AddForce(push,ForceMode.Impulse);
        return value;
    }

    void Update() {
        if(!isHit && !freefall && spawn!=null) {
            transform.position = spawn.position;
            transform.rotation = spawn.rotation;
        }
    }
}
