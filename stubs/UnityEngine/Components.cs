// A stand-in for the Unity engine: the parts the scenes hold. No sound is made, nothing is drawn,
// and the physics is only a body turning at its angular velocity.
using System.Collections.Generic;

namespace UnityEngine {
    public class Camera : Behaviour { }

    public class CanvasGroup : Behaviour {
        float _alpha = 1f;

        public float alpha {
            get { return _alpha; }
            set { _alpha = Mathf.Clamp01(value); }
        }
    }

    public class Renderer : Component {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer {
        public float startWidth = 1f;
    }

    public class ParticleSystem : Component {
        internal bool playing;

        /// <summary>
        /// Play only sets a flag that nothing here clears, and no particles are emitted; Unity's
        /// ParticleSystem emits and, unless looping, stops after its duration.
        /// </summary>
        public void Play () {
            playing = true;
        }
    }

    public class AudioClip : Object {
        public float length { get; }

        internal AudioClip (string name, float length) {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;

        public float pitch = 1f;

        float _volume = 1f;

        public float volume {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        // the clip that is heard now, and how far into it
        internal AudioClip playing;
        float _time;

        public bool isPlaying {
            get { return playing; }
        }

        public void Play () {
            PlayOneShot(clip);
        }

        public void PlayOneShot (AudioClip c) {
            playing = c;
            _time = 0f;
        }

        internal void advance (float dt) {
            _time += dt * pitch;
            if (playing && _time >= playing.length) {
                playing = null;
            }
        }
    }

    public class AnimationState {
        public int layer;

        internal float length;

        internal float time;

        internal bool playing;

        internal AnimationState (float length) {
            this.length = length;
        }

        public float normalizedTime {
            get { return time / length; }
        }

        // false for a clip the Animation lacks
        public static implicit operator bool (AnimationState s) {
            return s != null;
        }
    }

    public class Animation : Behaviour {
        public bool playAutomatically = true;

        Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        string _default_clip;

        bool _was_active;

        internal void add_clip (string name, float length, bool is_default = false) {
            _states[name] = new AnimationState(length);
            if (is_default || _default_clip == null) {
                _default_clip = name;
            }
        }

        public AnimationState this[string name] {
            get { return name != null && _states.TryGetValue(name, out AnimationState s) ? s : null; }
        }

        // plays the default clip
        public void Play () {
            Play(_default_clip);
        }

        // stops what plays on the same layer
        public void Play (string name) {
            AnimationState s = this[name];
            if (!s) {
                return;
            }
            foreach (AnimationState other in _states.Values) {
                if (other.layer == s.layer) {
                    other.playing = false;
                }
            }
            s.time = 0f;
            s.playing = true;
        }

        public bool IsPlaying (string name) {
            return this[name] && this[name].playing;
        }

        public bool isPlaying {
            get {
                foreach (AnimationState s in _states.Values) {
                    if (s.playing) {
                        return true;
                    }
                }
                return false;
            }
        }

        internal void advance (float dt) {
            bool active = live;
            if (active && !_was_active && playAutomatically) {
                Play();
            }
            _was_active = active;
            if (!active) {
                return;
            }
            foreach (AnimationState s in _states.Values) {
                if (s.playing) {
                    s.time += dt;
                    if (s.time >= s.length) {
                        s.time = 0f;
                        s.playing = false;
                    }
                }
            }
        }
    }

    public class Rigidbody : Component {
        // radians a second, about the world axes
        public Vector3 angularVelocity = Vector3.zero;

        /// <summary>
        /// useGravity and drag are never read in this stub, so a body neither falls nor slows,
        /// unlike Unity, where gravity pulls it down and drag damps its velocity.
        /// </summary>
        public bool useGravity = true;

        public float drag;

        public void AddTorque (float x, float y, float z) {
            // The torque goes straight into angularVelocity, ignoring the body's inertia, which
            // Unity divides by.
            angularVelocity += new Vector3(x, y, z) * Time.deltaTime;
        }

        internal void advance (float dt) {
            float speed = angularVelocity.magnitude;
            if (speed > 0f) {
                transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
            }
        }
    }
}
