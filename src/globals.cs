/*
 * Static helpers for angles in degrees and the XZ plane.
 */
using UnityEngine;

public class globals {
    //vec3 -> deg
    public static float get_y_angle (Vector3 a, Vector3 b) {
        // Gives the heading from a to b about the y axis: b along +z gives 0 and along +x gives
        // 90.
        Vector3 dif = b - a;
        return Mathf.Atan2(dif.x, dif.z) * Mathf.Rad2Deg;
    }

    public static Vector2 xz (Vector3 v) {
        return new Vector2(v.x, v.z);
    }

    /// <summary>
    /// Angle 0 maps to (0, -r) and 90 maps to (r, 0).
    /// </summary>
    public static Vector2 pol2cart (float a, float r) {
        return new Vector2(
            Mathf.Sin(a * Mathf.Deg2Rad) * r,
            -Mathf.Cos(a * Mathf.Deg2Rad) * r
            );
    }

    public static float angle_diff (float a, float b) {
        return Mathf.Abs(Mathf.DeltaAngle(a, b));
    }

    /// <summary>
    /// Shifts a by one turn into the range 0 to 360, then keeps it within max of 0 on either side:
    /// -30 with max 85 becomes 330 and stays, 100 becomes 85, and 200 becomes 275.
    /// </summary>
    public static float clamp_angle (float a, float max) {
        //normalize angle
        if (a < 0) {
            a += 360;
        } else if (a > 360) {
            a -= 360;
        }

        //again, to keep it going in the correct direction, we have to handle both cases
        if (a < 180) {
            return Mathf.Clamp(a, 0, max);
        } else {
            return Mathf.Clamp(a, 360 - max, 360);
        }
    }

    public static Vector3 clamp_euler_xz (Vector3 v, float max) {
        float x = clamp_angle(v.x, max);
        float z = clamp_angle(v.z, max);
        return new Vector3(x, v.y, z);
    }
}
