/*
 * Checks the angle helpers in globals and float_range's clamping, using fixed inputs and expected
 * values.
 */
using UnityEngine;
using Xunit;

public class rules_tests {
    [Fact]
    public void clamp_angle_keeps_each_side_of_180_toward_its_own_limit () {
        Assert.Equal(30f, globals.clamp_angle(30f, 85f));
        Assert.Equal(85f, globals.clamp_angle(120f, 85f));
        // An angle past 180 clamps toward 360 − 85 = 275. -90 is read as 270 and also gives 275,
        // and 380 wraps to 20, which is inside the limit.
        Assert.Equal(275f, globals.clamp_angle(200f, 85f));
        Assert.Equal(275f, globals.clamp_angle(-90f, 85f));
        Assert.Equal(20f, globals.clamp_angle(380f, 85f));
    }

    [Fact]
    public void angles_between_points_and_headings () {
        Assert.Equal(45f, globals.get_y_angle(Vector3.zero, new Vector3(1, 0, 1)), 3);
        // Going from (1,0,0) to the origin heads along -x, which gives -90. angle_diff gives 20
        // both ways across 0/360.
        Assert.Equal(-90f, globals.get_y_angle(new Vector3(1, 0, 0), Vector3.zero), 3);
        Assert.Equal(20f, globals.angle_diff(350f, 10f), 3);
        Assert.Equal(20f, globals.angle_diff(10f, 350f), 3);
    }

    [Fact]
    public void float_range_clamps_through_its_setter () {
        float_range r = new float_range(0f, 3f);
        Assert.Equal(0f, r.current);
        r.current = 5f;
        Assert.Equal(3f, r.current);
        r.current = -1f;
        Assert.Equal(0f, r.current);
        // With the arguments 0, 2 and 7, current starts at 2.
        Assert.Equal(2f, new float_range(0f, 2f, 7f).current);
    }
}
