/*
 * Holds the kitchen camera pose copied to the camera every kitchen frame.
 */
using UnityEngine;

public class winter_kitchen_behavior : MonoBehaviour
{
	public Transform camera_pos;
}
