/*
 * Holds palace camera poses, the cocoa animation, and throne-distance and walking-speed settings.
 */
using UnityEngine;

public class winter_palace_behavior : MonoBehaviour
{
	public Transform camera_pos;
	public Transform ending_camera_pos;
	
	public Animation cocoa;
	
	public float throne_dist = 1f;
	public float move_speed = 3f;
}
