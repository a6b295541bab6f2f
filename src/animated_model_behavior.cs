/*
 * Wraps the required Animation component with a lazily cached getter, plus helpers that set a
 * clip's layer or play it and skip names the component lacks.
 */
using UnityEngine;

[ RequireComponent (typeof(Animation)) ]
public class animated_model_behavior : MonoBehaviour {
    private Animation __animation;
    public Animation animation {
        get {
            if (!__animation) {
                __animation = GetComponent<Animation>();
            }
            return __animation;
        }
    }

    public void SetAnimationLayer (string a, int n) {
        if (animation[a]) {
            animation[a].layer = n;
        }
    }

    public void PlayAnimation (string a) {
        if (animation[a]) {
            animation.Play(a);
        }
    }
}
