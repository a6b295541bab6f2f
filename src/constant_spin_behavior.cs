using UnityEngine;

public class constant_spin_behavior : MonoBehaviour {
    public Vector3 speed;

    public bool ignoreTimescale;

    public bool randomStartRot;

    float _previous_time;

	// Use this for initialization
	void Start () {
        _previous_time = Time.realtimeSinceStartup;

        // Only axes that actually spin get a random start angle, so static axes keep their
        // authored rotation.
        float x = randomStartRot && speed.x != 0 ? Random.Range(0, 360) : transform.eulerAngles.x;
        float y = randomStartRot && speed.y != 0 ? Random.Range(0, 360) : transform.eulerAngles.y;
        float z = randomStartRot && speed.z != 0 ? Random.Range(0, 360) : transform.eulerAngles.z;

        transform.eulerAngles = new Vector3(x, y, z);
	}
	
	// Update is called once per frame
	void Update () {
        //don't need to worry about Time.scale, since we're timing this
        float time_delta;
        // Uses wall-clock time, so the spin keeps its speed when Time.timeScale is lowered, such
        // as the 0.6 used during the fall transition.
        if (ignoreTimescale) {
            time_delta = Time.realtimeSinceStartup - _previous_time;
            _previous_time = Time.realtimeSinceStartup;
        } else {
            time_delta = Time.deltaTime;
        }

        // Speed is in degrees per second per axis, applied in local space.
        gameObject.transform.Rotate(speed * time_delta);
    }
}
