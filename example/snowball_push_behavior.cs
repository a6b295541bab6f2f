using UnityEngine;

/// <summary>
/// The engine's colliders, which the stand-in doesn't rebuild: where the kid touches the snowball,
/// the ball is pushed ahead of him, resting on the ground.
/// </summary>
public class snowball_push_behavior : MonoBehaviour {
    public Rigidbody snowball;

    public float kid_radius = 0.3f;

    void FixedUpdate () {
        float radius = snowball.transform.localScale.x / 2;
        Vector3 away = snowball.transform.position - transform.position;
        away.y = 0;
        if (snowball.gameObject.activeSelf && away.magnitude < radius + kid_radius) {
            snowball.transform.position = transform.position + Vector3.Normalize(away) * (radius + kid_radius) + new Vector3(0, radius, 0);
        }
    }
}
