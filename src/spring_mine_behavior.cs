/*
 * Holds inspector references and speeds for a mine scene; setting active shows or hides its
 * GameObject.
 */
using UnityEngine;

public class spring_mine_behavior : MonoBehaviour
{
	public Transform camera_holder;
	
	public float camera_holder_rot_speed = 90f;
	
	public Transform exit_point;
	public float move_speed = 2f;
	public float exit_distance = 1f;
	
	public Transform walkways;

	public bool active
	{
		set
		{
			gameObject.SetActive( value );
		}
	}
}
