/*
 * Fades the required AudioSource between silence and full volume: Start mutes it, FadeIn and
 * FadeOut only set the 0 or 1 target, and Update steps the volume toward that target by deltaTime,
 * so a full fade takes about one second.
 */
using UnityEngine;
using UnityEngine.UI;

[ RequireComponent (typeof(AudioSource)) ]
public class ambient_sound_behavior : MonoBehaviour {
	private float _targetVolume = 0f;
	private AudioSource __audioSource;

	public AudioSource audioSource {
		get {
			if (!__audioSource) {
				__audioSource = GetComponent<AudioSource>();
			}
			return __audioSource;
		}
	}
	
	// Start is called before the first frame update
	void Start () {
		audioSource.volume = 0f;
	}
	
	public void FadeIn() {
		_targetVolume = 1f;
	}

	public void FadeOut() {
		_targetVolume = 0f;
	}

	// Update is called once per frame
	void Update () {
		if (audioSource.volume < _targetVolume) {
			audioSource.volume = audioSource.volume + Time.deltaTime;
		} else if (audioSource.volume > _targetVolume) {
			audioSource.volume = audioSource.volume - Time.deltaTime;
		}
	}
}
