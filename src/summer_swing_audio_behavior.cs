/*
 * Plays a swing sound at each turn in the fulcrum's x angular velocity, ignoring near-still
 * moments below 0.1. A flag alternates between the back and forward clips, so each clip plays once
 * per reversal of the velocity's trend; the AudioSource is fetched once and cached.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class summer_swing_audio_behavior : MonoBehaviour
{
	public AudioClip swing_forward_sfx;
	public AudioClip swing_back_sfx;
	
	public Rigidbody fulcrum;
	
	private float _previous_rot;
	private bool _swinging_forward = true;
	
	private AudioSource __audioSource;
	public AudioSource audioSource
	{
		get
		{
			if(!__audioSource)
			{
				__audioSource = GetComponent<AudioSource>();
			}
			return __audioSource;
		}
	}
	
	private void Start()
	{
		_previous_rot = 0;
	}
	
	private void Update()
	{
		float rot = fulcrum.angularVelocity.x;

		if(Mathf.Abs( rot ) < 0.1f)
			return;

		if( _swinging_forward && rot > _previous_rot)
		{
			_swinging_forward = false;
			audioSource.PlayOneShot( swing_back_sfx );
		}
		else if( !_swinging_forward && rot < _previous_rot)
		{
			_swinging_forward = true;
			audioSource.PlayOneShot( swing_forward_sfx );
		}
		
		_previous_rot = rot;
	}
}
