// A stand-in for the Unity engine: time, input, the application and the frame loop that the host runs.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public static class Time {
        internal const float step = 0.02f;

        public static float timeScale { get; set; } = 1f;

        public static float deltaTime {
            get { return step * timeScale; }
        }

        // moves by the unscaled step each frame
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum KeyCode { Return, Space, Escape, JoystickButton0 }

    public static class Input {
        static Dictionary<string, float> _axes = new Dictionary<string, float>();

        static HashSet<KeyCode> _down = new HashSet<KeyCode>();

        public static float GetAxis (string name) {
            return _axes.TryGetValue(name, out float v) ? v : 0f;
        }

        // true in the one frame that the key goes down
        public static bool GetKeyDown (KeyCode key) {
            return _down.Contains(key);
        }

        internal static void set_axis (string name, float value) {
            _axes[name] = value;
        }

        // the key goes down in the next frame
        internal static void press (KeyCode key) {
            _down.Add(key);
        }

        internal static void clear (bool axes) {
            _down.Clear();
            if (axes) {
                _axes.Clear();
            }
        }
    }

    public static class Application {
        internal static bool quit;

        public static bool isEditor {
            get { return false; }
        }

        public static void Quit () {
            quit = true;
        }
    }

    public static class Cursor {
        public static bool visible { get; set; } = true;
    }

    public static class Debug {
        public static void Log (object message) {
            Console.WriteLine(message);
        }
    }

    public static class Random {
        static System.Random _random = new System.Random();

        // leaves out max
        public static int Range (int min, int max) {
            return _random.Next(min, max);
        }

        public static float Range (float min, float max) {
            return min + (float)_random.NextDouble() * (max - min);
        }
    }

    // What the engine does each frame: Start once, FixedUpdate, Update, then animations, sounds and
    // bodies move on, and a scene asked for is loaded.
    internal static class PlayerLoop {
        static Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();

        // false once Application.Quit is called
        internal static bool run_frame () {
            send("FixedUpdate");
            send("Update");
            foreach (GameObject g in GameObject.all.ToArray()) {
                foreach (Component c in g.components.ToArray()) {
                    if (c is Animation a) {
                        a.advance(Time.deltaTime);
                    } else if (c is AudioSource s && s.live) {
                        s.advance(Time.step);
                    } else if (c is Rigidbody r && g.activeInHierarchy) {
                        r.advance(Time.deltaTime);
                    }
                }
            }
            Time.realtimeSinceStartup += Time.step;
            Input.clear(false);
            string scene = SceneManager.pending;
            if (scene != null) {
                SceneManager.pending = null;
                foreach (GameObject g in GameObject.all.ToArray()) {
                    if (!g.transform.root.gameObject.kept) {
                        Object.Destroy(g);
                    }
                }
                SceneManager.build(scene);
            }
            return !Application.quit;
        }

        static void send (string message) {
            foreach (GameObject g in GameObject.all.ToArray()) {
                foreach (Component c in g.components.ToArray()) {
                    if (c is MonoBehaviour b && b.live) {
                        if (!b.started) {
                            b.started = true;
                            call(b, "Start");
                        }
                        if (b.live) {
                            call(b, message);
                        }
                    }
                }
            }
        }

        static void call (MonoBehaviour b, string message) {
            if (!_messages.TryGetValue((b.GetType(), message), out MethodInfo m)) {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                _messages[(b.GetType(), message)] = m;
            }
            m?.Invoke(b, null);
        }

        // a new run: every object gone, the clock and the input back at their start
        internal static void reset () {
            foreach (GameObject g in GameObject.all.ToArray()) {
                Object.Destroy(g);
            }
            Time.timeScale = 1f;
            Time.realtimeSinceStartup = 0f;
            Input.clear(true);
            Application.quit = false;
            SceneManager.pending = null;
        }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        internal static string pending;

        // the host builds the scene of that name
        internal static Action<string> build;

        // at the end of the frame
        public static void LoadScene (string name) {
            pending = name;
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text = "";
    }
}

namespace UnityEngine.Rendering {
    // fall_log_behavior has only a using of this namespace
    internal class namespace_holder { }
}
