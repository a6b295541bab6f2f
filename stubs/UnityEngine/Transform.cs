// A stand-in for the Unity engine: position, rotation and scale, each child following its parent.
namespace UnityEngine {
    public class Transform : Component {
        Transform _parent;

        Vector3 _local_position = Vector3.zero;

        Quaternion _local_rotation = Quaternion.identity;

        public Vector3 localScale = Vector3.one;

        // setting it keeps the world pose, as the engine does
        public Transform parent {
            get { return _parent; }
            set {
                Vector3 p = position;
                Quaternion r = rotation;
                Vector3 s = lossy_scale;
                _parent = value;
                Vector3 ps = value ? value.lossy_scale : Vector3.one;
                localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
                position = p;
                rotation = r;
            }
        }

        public Vector3 localPosition {
            get { return _local_position; }
            set { _local_position = value; }
        }

        public Vector3 position {
            get { return _parent ? _parent.transform_point(_local_position) : _local_position; }
            set { _local_position = _parent ? _parent.inverse_transform_point(value) : value; }
        }

        public Quaternion rotation {
            get { return _parent ? _parent.rotation * _local_rotation : _local_rotation; }
            set { _local_rotation = _parent ? Quaternion.Inverse(_parent.rotation) * value : value; }
        }

        public Vector3 eulerAngles {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles {
            get { return _local_rotation.eulerAngles; }
            set { _local_rotation = Quaternion.Euler(value); }
        }

        internal Vector3 lossy_scale {
            get { return _parent ? Vector3.Scale(_parent.lossy_scale, localScale) : localScale; }
        }

        internal Transform root {
            get { return _parent ? _parent.root : this; }
        }

        internal bool is_child_of (Transform t) {
            return ReferenceEquals(this, t) || (_parent && _parent.is_child_of(t));
        }

        /// <summary>
        /// Scales by the whole scale chain before turning; Unity interleaves them, so the two
        /// differ when a transform turns inside a non-uniformly scaled one.
        /// </summary>
        Vector3 transform_point (Vector3 p) {
            return position + rotation * Vector3.Scale(lossy_scale, p);
        }

        Vector3 inverse_transform_point (Vector3 p) {
            Vector3 s = lossy_scale;
            Vector3 q = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(q.x / s.x, q.y / s.y, q.z / s.z);
        }

        public void LookAt (Transform target) {
            rotation = Quaternion.LookRotation(target.position - position);
        }

        // in degrees, about the transform's own axes
        public void Rotate (Vector3 eulers) {
            _local_rotation = _local_rotation * Quaternion.Euler(eulers);
        }

        public Vector3 TransformDirection (float x, float y, float z) {
            return rotation * new Vector3(x, y, z);
        }
    }
}
