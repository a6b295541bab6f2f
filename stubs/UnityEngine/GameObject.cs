// A stand-in for the Unity engine: a named object that holds components and can be switched off.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class GameObject : Object {
        internal static List<GameObject> all = new List<GameObject>();

        internal List<Component> components = new List<Component>();

        // set by DontDestroyOnLoad: the object outlives scene loads
        internal bool kept;

        bool _active = true;

        public Transform transform { get; }

        public GameObject (string name) {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            all.Add(this);
        }

        public bool activeSelf {
            get { return _active; }
        }

        public bool activeInHierarchy {
            get { return _active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive (bool value) {
            // Only the flag changes; Unity would also send OnEnable or OnDisable to the
            // behaviours.
            _active = value;
        }

        public T AddComponent<T> () where T : Component {
            return (T)add_component(typeof(T));
        }

        Component add_component (Type type) {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
                if (!get_component(r.type)) {
                    add_component(r.type);
                }
            }
            // Unlike Unity, no Awake is sent to a newly added behaviour.
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T> () where T : Component {
            return (T)get_component(typeof(T));
        }

        Component get_component (Type type) {
            return components.Find(c => type.IsInstanceOfType(c));
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute {
        internal Type type;

        public RequireComponent (Type type) {
            this.type = type;
        }
    }
}
