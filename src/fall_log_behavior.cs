/*
 * Defines one log path: its two end nodes and its leaf pile.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class fall_log_behavior : MonoBehaviour {
    public Transform start_node;

    public Transform end_node;

    public fall_leaf_pile_behavior leaf_pile;
}
