/*
 * Adds crunch sounds to the movable kid and calls its inherited update_rotation every frame.
 */
using UnityEngine;

public class winter_kid_behavior : moveable_kid_behavior
{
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
	
	public void play_crunch(float vol)
	{
		// Skipping while playing stops per-step calls from restarting the sound.
		if(!audioSource.isPlaying)
		{
			audioSource.volume = vol;
			audioSource.pitch = Random.Range(0.8f, 1.25f);
			audioSource.Play();
		}
	}
	
	void Update ()
	{
		update_rotation();
	}
}
