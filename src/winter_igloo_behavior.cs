/*
 * Holds the igloo camera pose used to check and blend igloo entry.
 */
using UnityEngine;

public class winter_igloo_behavior : MonoBehaviour
{
	public Transform camera_pos;
}
