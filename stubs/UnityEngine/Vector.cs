// A stand-in for the Unity engine: vectors, rotations and the float helpers, with real math.
using SN = System.Numerics;

namespace UnityEngine {
    /// <summary>
    /// Unlike Unity, no == operator is defined, so equality goes through the exact field-by-field
    /// Equals instead of Unity's approximate ==.
    /// </summary>
    public struct Vector3 {
        public float x, y, z;

        public Vector3 (float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3 (float x, float y) : this(x, y, 0f) { }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public float sqrMagnitude { get { return x * x + y * y + z * z; } }

        public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }

        public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public static Vector3 operator / (Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }

        public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }

        public static Vector3 Normalize (Vector3 v) {
            float m = v.magnitude;
            return m > 1e-5f ? v / m : zero;
        }

        public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }

        public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        internal SN.Vector3 numerics { get { return new SN.Vector3(x, y, z); } }

        internal static Vector3 from (SN.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
    }

    public struct Vector2 {
        public float x, y;

        public Vector2 (float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }

        public static float Distance (Vector2 a, Vector2 b) { return Mathf.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
    }

    /// <summary>
    /// No == here either; Unity's Quaternion == treats nearly equal rotations as equal.
    /// </summary>
    public struct Quaternion {
        internal SN.Quaternion q;

        Quaternion (SN.Quaternion q) {
            this.q = q;
        }

        public static Quaternion identity { get { return new Quaternion(SN.Quaternion.Identity); } }

        public static Quaternion operator * (Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }

        public static Vector3 operator * (Quaternion a, Vector3 v) { return Vector3.from(SN.Vector3.Transform(v.numerics, a.q)); }

        public static Quaternion Inverse (Quaternion a) { return new Quaternion(SN.Quaternion.Inverse(a.q)); }

        public static Quaternion AngleAxis (float degrees, Vector3 axis) {
            return new Quaternion(SN.Quaternion.CreateFromAxisAngle(Vector3.Normalize(axis).numerics, degrees * Mathf.Deg2Rad));
        }

        // z first, then x, then y, as the engine turns
        public static Quaternion Euler (Vector3 e) {
            return AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, Vector3.forward);
        }

        // each angle in 0..360, with x (pitch) within [0,90] or [270,360)
        public Vector3 eulerAngles {
            get {
                float m12 = 2 * (q.Y * q.Z - q.X * q.W);
                float x = Mathf.Asin(Mathf.Clamp(-m12, -1f, 1f));
                float y, z;
                if (Mathf.Abs(m12) < 0.9999f) {
                    y = Mathf.Atan2(2 * (q.X * q.Z + q.Y * q.W), 1 - 2 * (q.X * q.X + q.Y * q.Y));
                    z = Mathf.Atan2(2 * (q.X * q.Y + q.Z * q.W), 1 - 2 * (q.X * q.X + q.Z * q.Z));
                } else {
                    y = Mathf.Atan2(-2 * (q.X * q.Z - q.Y * q.W), 1 - 2 * (q.Y * q.Y + q.Z * q.Z));
                    z = 0;
                }
                return new Vector3(degrees(x), degrees(y), degrees(z));
            }
        }

        static float degrees (float radians) {
            float d = Mathf.Repeat(radians * Mathf.Rad2Deg, 360f);
            return d >= 360f ? 0f : d;
        }

        public static Quaternion LookRotation (Vector3 forward) {
            Vector3 f = Vector3.Normalize(forward);
            SN.Vector3 x = SN.Vector3.Cross(Vector3.up.numerics, f.numerics);
            x = x.LengthSquared() < 1e-10f ? Vector3.right.numerics : SN.Vector3.Normalize(x);
            SN.Vector3 y = SN.Vector3.Cross(f.numerics, x);
            // the matrix's rows are the new axes, as System.Numerics reads it
            SN.Matrix4x4 m = new SN.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, f.x, f.y, f.z, 0, 0, 0, 0, 1);
            return new Quaternion(SN.Quaternion.Normalize(SN.Quaternion.CreateFromRotationMatrix(m)));
        }

        public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
            return new Quaternion(SN.Quaternion.Slerp(a.q, b.q, Mathf.Clamp01(t)));
        }

        public static Quaternion Lerp (Quaternion a, Quaternion b, float t) {
            return new Quaternion(SN.Quaternion.Lerp(a.q, b.q, Mathf.Clamp01(t)));
        }
    }

    public static class Mathf {
        public const float PI = (float)System.Math.PI;
        public const float Rad2Deg = 180f / PI;
        public const float Deg2Rad = PI / 180f;

        public static float Sin (float a) { return (float)System.Math.Sin(a); }
        public static float Cos (float a) { return (float)System.Math.Cos(a); }
        public static float Asin (float a) { return (float)System.Math.Asin(a); }
        public static float Atan2 (float y, float x) { return (float)System.Math.Atan2(y, x); }
        public static float Sqrt (float a) { return (float)System.Math.Sqrt(a); }
        public static float Abs (float a) { return System.Math.Abs(a); }

        public static float Clamp (float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static float Clamp01 (float v) { return Clamp(v, 0f, 1f); }

        public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01(t); }

        public static float Repeat (float t, float length) { return Clamp(t - (float)System.Math.Floor(t / length) * length, 0f, length); }

        // within -180..180
        public static float DeltaAngle (float current, float target) {
            float d = Repeat(target - current, 360f);
            return d > 180f ? d - 360f : d;
        }

        // the short way round
        public static float LerpAngle (float a, float b, float t) {
            return a + DeltaAngle(a, b) * Clamp01(t);
        }
    }
}
