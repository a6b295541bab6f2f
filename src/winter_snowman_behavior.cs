/*
 * Turns the snowman about y toward camera_pos every frame using globals.get_y_angle, and plays its
 * Animation once camera_pos is within bow_distance and no animation is running.
 */
using UnityEngine;

public class winter_snowman_behavior : MonoBehaviour
{
	public Transform camera_pos;
	public float bow_distance = 2f;
	
	private Animation __animation;
	public Animation animation
	{
		get
		{
			if(!__animation)
			{
				__animation = GetComponent<Animation>();
			}
			return __animation;
		}
	}
	
	private void Update()
	{
		transform.eulerAngles = new Vector3 (0, globals.get_y_angle (transform.position, camera_pos.position), 0);

		if(!animation.isPlaying)
		{
			float dist = Vector3.Distance( transform.position, camera_pos.position );
			
			if(dist < bow_distance)
			{
				animation.Play();
			}
		}
		
	}
}
