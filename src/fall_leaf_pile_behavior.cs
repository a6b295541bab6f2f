/*
 * Finds the scene's fall_maingame_behavior on the first Update and explodes once the kid is nearer
 * than explode_distance: the model is hidden, the particles and the AudioSource play, and the
 * component disables itself so Update stops.
 */
using UnityEngine;

public class fall_leaf_pile_behavior : MonoBehaviour {
    public GameObject model;

    public ParticleSystem vfx;

    public float explode_distance = 0.5f;

    fall_maingame_behavior _maingame;

    public void explode () {
        model.SetActive(false);
        vfx.Play();
        GetComponent<AudioSource>().Play();
        enabled = false;
    }

    void Update () {
        if (!_maingame)
            _maingame = FindObjectOfType(typeof(fall_maingame_behavior)) as fall_maingame_behavior;

        if (Vector3.Distance(_maingame.kid.transform.position, transform.position) < explode_distance)
            explode();
    }
}
