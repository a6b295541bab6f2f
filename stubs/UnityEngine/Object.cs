// A stand-in for the Unity engine: objects that are false once destroyed, and the lookups the scripts use.
using System;

namespace UnityEngine {
    public class Object {
        public string name;

        internal bool destroyed;

        public static implicit operator bool (Object o) {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        /// <summary>
        /// Destroys at once, whereas Unity delays destruction until after the current Update loop.
        /// </summary>
        public static void Destroy (Object o) {
            if (o is GameObject g) {
                // with its children and all they hold
                foreach (GameObject child in GameObject.all.ToArray()) {
                    if (child.transform.is_child_of(g.transform)) {
                        child.components.ForEach(c => c.destroyed = true);
                        child.destroyed = true;
                        GameObject.all.Remove(child);
                    }
                }
            } else if (o is Component c) {
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        public static void DontDestroyOnLoad (Object o) {
            Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
            t.root.gameObject.kept = true;
        }

        public static Object FindObjectOfType (Type type) {
            foreach (GameObject g in GameObject.all) {
                if (g.activeInHierarchy) {
                    foreach (Component c in g.components) {
                        if (type.IsInstanceOfType(c)) {
                            return c;
                        }
                    }
                }
            }
            return null;
        }
    }
}
