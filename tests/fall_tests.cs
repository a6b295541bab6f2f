/*
 * Drives the fall scene through the play helpers and asserts on the behaviors it loads. Each fact
 * starts a fresh run with play.scene, and most clear game.player so that only the axes and
 * positions the fact sets act on the scene. Frames are then advanced with game.frame, play.until
 * or play.frames, and the assertions read the behavior's state, debug label, transforms and
 * components. The facts cover the full state sequence, stepping off and back onto a log, the move
 * to the next log, a leaf pile, the controls fader's timing and balloon spin under a changed
 * timescale.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static fall_maingame_behavior;

public class fall_tests {
    [Fact]
    public void the_playthrough_reaches_the_next_scene_through_each_state () {
        // Here play.through reads m.state instead of the debug label. It adds a state only when it
        // differs from the last one added, and it stops once game.scene is no longer "fall", so
        // the list is the order of distinct states.
        Assert.Equal(new[] { "start", "forest", "transition", "balloons", "ending" }, play.through<fall_maingame_behavior>("fall", m => m.state));
        Assert.Equal("winter", game.scene);
    }

    [Fact]
    public void stepping_off_lands_two_units_out_and_jumps_back_onto_the_log_there () {
        fall_maingame_behavior m = play.scene<fall_maingame_behavior>("fall");
        play.until(() => m.debugLabel.text == "ready");
        game.player = null;
        game.axis("Horizontal", 1f);
        play.until(() => m.debugLabel.text == "jumping_down");
        game.stop();
        // The point is taken once, after input stops and before the landing, and both later
        // distances are measured against it: about 2 units when "down" shows, then 0 once the jump
        // back ends at "ready" (the 3 is decimal places).
        Vector3 point = m.nearest_log_point();
        play.until(() => m.debugLabel.text == "down");
        Assert.Equal(2f, Vector3.Distance(point, m.kid.transform.position), 3);
        play.until(() => m.debugLabel.text == "ready");
        Assert.Equal(0f, Vector3.Distance(point, m.kid.transform.position), 3);
    }

    [Fact]
    public void the_end_of_a_log_that_is_not_the_last_leads_to_the_start_of_the_next () {
        fall_maingame_behavior m = play.scene<fall_maingame_behavior>("fall");
        play.until(() => m.current_log == 1);
        Assert.Equal(StateEnum.forest, m.state);
        // On reaching log 1 the state is still forest, and progress has restarted at 0 instead of
        // carrying over from log 0.
        Assert.Equal(0f, m.progress);
        play.until(() => m.debugLabel.text == "ready");
        Assert.Equal(0f, Vector3.Distance(m.log[1].start_node.position, m.kid.transform.position), 3);
    }

    [Fact]
    public void a_leaf_pile_explodes_once_when_the_kid_comes_near () {
        fall_maingame_behavior m = play.scene<fall_maingame_behavior>("fall");
        game.player = null;
        fall_leaf_pile_behavior pile = m.log[0].leaf_pile;
        // The kid is put 0.1 beyond explode_distance along x for one frame, then 0.1 inside it, so
        // the test brackets the trigger distance from both sides.
        m.kid.transform.position = pile.transform.position + new Vector3(pile.explode_distance + 0.1f, 0, 0);
        game.frame();
        Assert.True(pile.model.activeSelf);
        m.kid.transform.position = pile.transform.position + new Vector3(pile.explode_distance - 0.1f, 0, 0);
        game.frame();
        Assert.False(pile.model.activeSelf);
        Assert.True(pile.vfx.playing);
        Assert.True(pile.GetComponent<AudioSource>().isPlaying);
        // The model is switched back on while the kid still stands inside the distance. It staying
        // active after a frame shows that the pile does not explode a second time.
        pile.model.SetActive(true);
        game.frame();
        Assert.True(pile.model.activeSelf);
    }

    [Fact]
    public void the_controls_rise_hold_and_follow_the_remaining_time_out_only_after_the_intro () {
        fall_maingame_behavior m = play.scene<fall_maingame_behavior>("fall");
        game.player = null;
        controls_fader_behavior fader = m.controlsFader;
        // This stops 0.1 s short of start_wait, so the controls are still at alpha 0 and fade_time
        // is still at its full 5.
        play.frames(m.start_wait - 0.1f);
        Assert.Equal(0f, fader.controls.alpha);
        Assert.Equal(5f, fader.fade_time);
        // Worked numbers: at fade_time 4.5, half a second into the rise, alpha is about 0.5, so it
        // rises at about 1 per second. By fade_time 2 it is held at 1.
        play.until(() => fader.fade_time <= 4.5f);
        Assert.InRange(fader.controls.alpha, 0.45f, 0.55f);
        play.until(() => fader.fade_time <= 2f);
        Assert.Equal(1f, fader.controls.alpha);
        play.until(() => fader.fade_time <= 0.5f);
        // In the last half second alpha equals the remaining fade_time, for example 0.5 at 0.5, so
        // 0.6 s later it has reached 0.
        Assert.Equal(fader.fade_time, fader.controls.alpha, 3);
        play.frames(0.6f);
        Assert.Equal(0f, fader.controls.alpha);
    }

    [Fact]
    public void a_balloon_that_ignores_the_timescale_keeps_its_speed_and_its_authored_tilt () {
        fall_maingame_behavior m = play.scene<fall_maingame_behavior>("fall");
        game.player = null;
        game.frame();
        m.balloon_tunnel.gameObject.SetActive(true);
        Time.timeScale = 0.6f;
        // Every object in the world is searched. The `b &&` uses Object's bool conversion to drop
        // objects whose GetComponent found no spin behavior, and objects with zero z speed are
        // also dropped.
        List<constant_spin_behavior> balloons = GameObject.all.ConvertAll(g => g.GetComponent<constant_spin_behavior>()).FindAll(b => b && b.speed.z != 0);
        constant_spin_behavior lantern = balloons.Find(b => b.ignoreTimescale && b.randomStartRot);
        constant_spin_behavior scaled = balloons.Find(b => !b.ignoreTimescale);
        game.frame();
        // After one frame the lantern still shows its x of 20 and y of 30 although randomStartRot
        // is set, so only its z angle varies.
        Assert.Equal(20f, lantern.transform.eulerAngles.x, 2);
        Assert.Equal(30f, lantern.transform.eulerAngles.y, 2);
        float lantern_z = lantern.transform.eulerAngles.z;
        float scaled_z = scaled.transform.eulerAngles.z;
        play.frames(1f);
        // DeltaAngle wraps each one-second change into -180..180. The lantern turns by its full
        // speed.z, while the scaled balloon turns by 0.6 × speed.z, matching the timescale.
        Assert.Equal(lantern.speed.z, Mathf.DeltaAngle(lantern_z, lantern.transform.eulerAngles.z), 1);
        Assert.Equal(scaled.speed.z * 0.6f, Mathf.DeltaAngle(scaled_z, scaled.transform.eulerAngles.z), 1);
    }
}
