using UnityEngine;

//spring_kid_behavior, fall_kid_behavior
//basically everything that you can bring to life by setting two bools, getting the wasd inputs, and rotating
public class moveable_kid_behavior : MonoBehaviour {
    public animated_model_behavior model;

    public Transform camera_focus;

    //time a rotation should take
    public float rotate_time = 0.25f;

    //progress on the rotate_time
    protected float _rot_progress = 1f;

    protected float _target_rot;

    protected float _starting_rot;

    /// <summary>
    /// Faces along a direction vector rather than toward a point.
    /// </summary>
    public void lookat_by_cart (Vector3 v) {
        _target_rot = globals.get_y_angle(Vector3.zero, v);
        _rot_progress = 0;
        _starting_rot = transform.eulerAngles.y;
    }

    /// <summary>
    /// instant snaps the yaw and marks the turn as finished.
    /// </summary>
    public void lookat_ignore_y (Vector3 v, bool instant = false) {
        _target_rot = globals.get_y_angle(transform.position, v);
        _rot_progress = 0;
        _starting_rot = transform.eulerAngles.y;
        if (instant) {
            transform.eulerAngles = new Vector3(0f, _target_rot, 0f);
            _rot_progress = 1f;
        }
    }

    //call this in Update
    protected void update_rotation () {
        if (_rot_progress < 1f) {
            // With rotate_time 0.25 the turn completes in a quarter second. LerpAngle takes the
            // shorter way round and clamps past 1.
            _rot_progress += Time.deltaTime / rotate_time;
            float y_rot = Mathf.LerpAngle(_starting_rot, _target_rot, _rot_progress);

            transform.eulerAngles = new Vector3(0f, y_rot, 0f);
        }
    }
}
