/*
 * Checks the summer scene: the state order, peak detection on the swing, camera banking while
 * flying, the creak sounds at turnarounds and a goose's constant movement.
 */
using UnityEngine;
using Xunit;
using static summer_maingame_behavior;

public class summer_tests {
    [Fact]
    public void the_playthrough_reaches_the_next_scene_through_each_state () {
        // States are read from m.state, not from the debug label.
        Assert.Equal(new[] { "starting", "swing", "flying", "end_flying", "zoom_out", "ending" }, play.through<summer_maingame_behavior>("summer", m => m.state));
        Assert.Equal("fall", game.scene);
    }

    [Fact]
    public void a_back_side_low_point_counts_as_a_peak_once_a_swing () {
        summer_maingame_behavior m = play.scene<summer_maingame_behavior>("summer");
        game.player = null;
        // With gravity off, only the angles and velocities that the facts set move the fulcrum.
        m.swing_fulcrum.useGravity = false;
        play.until(() => m.state == StateEnum.swing);
        // Sets the fulcrum's x angle for one frame per value and returns the debug label
        // afterwards.
        string peak_after (params float[] angles) {
            foreach (float x in angles) {
                m.swing_fulcrum.transform.eulerAngles = new Vector3(x, 0, 0);
                game.frame();
            }
            return m.debugLabel.text;
        }
        // 300 is 60 below 360, so the label reads 60. The second call keeps 60 even though 280 is
        // reached. Only after the angle passes through 10 does the low point 320 register, as 40.
        Assert.Equal("60.00", peak_after(320, 300, 310));
        Assert.Equal("60.00", peak_after(290, 320, 280, 300));
        Assert.Equal("40.00", peak_after(10, 330, 320, 325));
    }

    [Fact]
    public void the_camera_banks_against_the_stick_at_a_limited_speed_and_levels_out_in_the_exit () {
        summer_maingame_behavior m = play.scene<summer_maingame_behavior>("summer");
        play.until(() => m.flyingSubstate == FlyingSubstateEnum.Main);
        game.player = null;
        game.axis("Horizontal", 1f);
        play.frames(0.2f);
        // A full right stick banks the camera to negative z, shown as 360 minus the angle: 0.2 s ×
        // flying_bank_speed, then held at max_flying_bank after 0.6 s.
        Assert.Equal(360f - 0.2f * m.flying_bank_speed, m.mainCamera.transform.eulerAngles.z, 1);
        play.frames(0.4f);
        Assert.Equal(360f - m.max_flying_bank, m.mainCamera.transform.eulerAngles.z, 1);

        play.until(() => m.flyingSubstate == FlyingSubstateEnum.Exit);
        // Levelling in the exit takes max_flying_bank / flying_bank_speed seconds, plus 0.04 s of
        // slack.
        play.frames(m.max_flying_bank / m.flying_bank_speed + 0.04f);
        Assert.Equal(0f, m.mainCamera.transform.eulerAngles.z, 1);
    }

    [Fact]
    public void the_swing_creaks_back_and_forward_in_turn_at_each_turnaround () {
        summer_maingame_behavior m = play.scene<summer_maingame_behavior>("summer");
        m.swing_fulcrum.useGravity = false;
        summer_swing_audio_behavior creak = (summer_swing_audio_behavior)Object.FindObjectOfType(typeof(summer_swing_audio_behavior));
        // Clears the last played clip, sets the fulcrum's x angular velocity, runs one frame and
        // returns the clip name, or "" when nothing played.
        string heard (float speed) {
            creak.audioSource.playing = null;
            m.swing_fulcrum.angularVelocity = new Vector3(speed, 0, 0);
            game.frame();
            return creak.audioSource.playing ? creak.audioSource.playing.name : "";
        }
        // The sequence gives "swing back" and "swing forward" in turn. The other speeds in between
        // play nothing.
        Assert.Equal("", heard(0.05f));
        Assert.Equal("swing back", heard(0.5f));
        Assert.Equal("", heard(0.8f));
        Assert.Equal("swing forward", heard(0.6f));
        Assert.Equal("", heard(0.09f));
        Assert.Equal("", heard(0.3f));
        Assert.Equal("swing back", heard(0.7f));
    }

    [Fact]
    public void a_goose_moves_by_its_speed_a_second_in_its_flocks_space () {
        play.scene<summer_maingame_behavior>("summer");
        constant_movement_behavior flying = (constant_movement_behavior)Object.FindObjectOfType(typeof(constant_movement_behavior));
        Vector3 start = flying.transform.position;
        play.frames(1f);
        Vector3 moved = flying.transform.position - start;
        // FindObjectOfType takes the first goose found. Over one second it moves 2 units along x
        // and none along z.
        Assert.Equal(2f, moved.x, 3);
        Assert.Equal(0f, moved.z, 3);
    }
}
