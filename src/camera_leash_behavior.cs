/*
 * Holds the camera rig's settings: per-second turn and rise speeds and a clamped crane height;
 * setting y_angle also zeroes the x and z rotation.
 */
using UnityEngine;

public class camera_leash_behavior : MonoBehaviour {
    public Transform camera_pos;

    public Vector3 position {
        get { return transform.position; }
        set { transform.position = value; }
    }

    public float y_angle {
        get { return transform.eulerAngles.y; }
        set { transform.eulerAngles = new Vector3(0, value, 0); }
    }

    public float rot_speed = 90f;

    public float rise_speed = 3f;

    public float_range crane = new float_range(0f, 3f);
}
