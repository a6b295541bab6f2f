/*
 * Counts fade_time down each frame. While alpha is below 1 and more than a second remains, alpha
 * rises by deltaTime; otherwise alpha is set to the remaining time, which fades the controls out
 * over the final second.
 */
using UnityEngine;
using UnityEngine.UI;

public class controls_fader_behavior : MonoBehaviour {
    public CanvasGroup controls;

    public float fade_time = 5f;

    public bool startInvisible = true;

    void Start () {
        if (startInvisible) {
            controls.alpha = 0f;
        }
    }
    
    // Update is called once per frame
    void Update () {
        fade_time -= Time.deltaTime;

        if (controls.alpha < 1f && fade_time > 1f) {
            controls.alpha += Time.deltaTime;
        } else {
            controls.alpha = fade_time;
        }
    }
}
