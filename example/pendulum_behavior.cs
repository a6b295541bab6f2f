using UnityEngine;

/// <summary>
/// The engine's hinge and gravity, which the stand-in doesn't rebuild: the body swings about its x
/// axis like a pendulum of the given length while its gravity is on.
/// </summary>
public class pendulum_behavior : MonoBehaviour {
    public Rigidbody body;

    public float length = 2.5f;

    void FixedUpdate () {
        if (body.useGravity) {
            Vector3 forward = transform.TransformDirection(0, 0, 1);
            float angle = Mathf.Atan2(-forward.y, forward.z);
            body.angularVelocity += new Vector3(-9.81f / length * Mathf.Sin(angle) * Time.deltaTime, 0, 0);
        }
    }
}
