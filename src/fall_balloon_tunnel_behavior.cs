using UnityEngine;

public class fall_balloon_tunnel_behavior : MonoBehaviour {
    public Transform camera_start_pos;

    public Transform camera_end_pos;

    public Transform point_light;

    public AudioSource start_sound;

    //how long in seconds it should be from start to finish
    public float duration = 3f;

    /// <summary>
    /// Progress 0 gives the start position and 1 the end. Lerp clamps values outside 0..1.
    /// </summary>
    public Vector3 position (float progress) {
        return Vector3.Lerp(camera_start_pos.position, camera_end_pos.position, progress);
    }
}
