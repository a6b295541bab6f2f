using UnityEngine;

public class constant_movement_behavior : MonoBehaviour {
    public Vector3 speed;

    // Update is called once per frame
    void Update () {
        // Speed is in the parent's space, in units per second.
        transform.localPosition += speed * Time.deltaTime;
    }
}
