// A stand-in for the Unity engine: the parts a GameObject holds, and the behaviours that the frame loop calls.
namespace UnityEngine {
    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public T GetComponent<T> () where T : Component {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;

        // gets messages only while enabled, on an object that is active with all its parents
        internal bool live {
            get { return enabled && !destroyed && gameObject.activeInHierarchy; }
        }
    }

    // Start, FixedUpdate and Update are found by name, private or not, as the engine finds them.
    public class MonoBehaviour : Behaviour {
        internal bool started;
    }
}
