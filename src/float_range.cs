/*
 * Serializable min/max pair whose current value is clamped into range on every set; the
 * two-argument constructor starts it at min, and the three-argument one clamps c.
 */
using UnityEngine;

[System.Serializable]
public class float_range {
    public float min = 0f;
    float _current;
    public float current {
        get { return _current; }
        set { _current = Mathf.Clamp(value, min, max); }
    }
    public float max = 1f;

    public float_range (float a, float b) {
        min = a;
        max = b;
        _current = min;
    }

    public float_range (float a, float b, float c) {
        min = a;
        max = b;
        current = c;
    }
}
