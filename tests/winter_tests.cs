/*
 * Checks the winter scene: the state order back to init, when the igloo appears and can be
 * entered, the camera blend into the palace ending, snowball growth and drag, footsteps and the
 * snowman's bow.
 */
using UnityEngine;
using Xunit;

public class winter_tests {
    [Fact]
    public void the_playthrough_reaches_the_title_through_each_state () {
        // States come from the debug label, and the run ends back in the init scene.
        Assert.Equal(new[] { "start", "snowball", "igloo", "transition", "palace", "end_palace", "cocoa", "kitchen" }, play.through<winter_maingame_behavior>("winter"));
        Assert.Equal("init", game.scene);
    }

    /// <summary>
    /// Starts a fresh winter run, clears game.player and advances to the "snowball" state.
    /// </summary>
    static winter_maingame_behavior rolling () {
        winter_maingame_behavior m = play.scene<winter_maingame_behavior>("winter");
        game.player = null;
        play.until(() => m.debugLabel.text == "snowball");
        return m;
    }

    [Fact]
    public void no_igloo_while_the_ball_is_narrower_than_it_or_too_far_from_the_centre () {
        winter_maingame_behavior m = rolling();
        // Scale 2.9 gives no igloo, and scale 3 with a limit of 7 gives none either. Raising the
        // limit to 9 shows it, so the ball's distance from the centre lies between 7 and 9.
        m.snowball.transform.localScale = new Vector3(2.9f, 2.9f, 2.9f);
        game.frame();
        Assert.False(m.igloo.gameObject.activeSelf);
        m.snowball.transform.localScale = new Vector3(3, 3, 3);
        m.igloo_max_dist_from_center = 7f;
        game.frame();
        Assert.False(m.igloo.gameObject.activeSelf);
        m.igloo_max_dist_from_center = 9f;
        game.frame();
        Assert.True(m.igloo.gameObject.activeSelf);
        Assert.Equal("igloo", m.debugLabel.text);
    }

    [Fact]
    public void the_kid_enters_the_igloo_only_with_the_camera_near_the_entrance_view () {
        winter_maingame_behavior m = play.scene<winter_maingame_behavior>("winter");
        play.until(() => m.debugLabel.text == "igloo");
        game.player = null;
        m.kid.transform.position = m.igloo.transform.position;
        // A camera angle 5° outside igloo_enter_angle of the entrance view keeps the state at
        // "igloo", and 5° inside moves it to "transition".
        m.camera_leash.y_angle = m.igloo.camera_pos.eulerAngles.y + m.igloo_enter_angle + 5f;
        game.frame();
        Assert.Equal("igloo", m.debugLabel.text);
        m.camera_leash.y_angle = m.igloo.camera_pos.eulerAngles.y + m.igloo_enter_angle - 5f;
        game.frame();
        Assert.Equal("transition", m.debugLabel.text);
    }

    [Fact]
    public void the_blend_to_the_throne_starts_from_the_view_the_player_turned_to () {
        winter_maingame_behavior m = play.scene<winter_maingame_behavior>("winter");
        play.until(() => m.debugLabel.text == "palace");
        System.Action walk = game.player;
        // Wrapping game.player keeps the scripted walk running while the right stick is also held
        // at full for half a second. The original player is then restored.
        game.player = () => { walk(); game.axis("RStickH", 1f); };
        play.frames(0.5f);
        game.player = walk;
        play.until(() => m.debugLabel.text == "end_palace");
        float turned = m.mainCamera.transform.eulerAngles.y;
        game.frame();
        // On the first frame of end_palace the camera heading moves by at most 3° from where the
        // player left it.
        Assert.InRange(Mathf.DeltaAngle(turned, m.mainCamera.transform.eulerAngles.y), -3f, 3f);
    }

    [Fact]
    public void the_ball_grows_with_its_flat_travel_only_and_its_drag_falls_as_it_grows () {
        winter_maingame_behavior m = rolling();
        // Of the (1,5,0) move, only the 1 flat unit counts, so scale x grows from 1 to 1 +
        // snowball_grow_speed and drag becomes 1 / scale.x.
        m.snowball.transform.position += new Vector3(1, 5, 0);
        game.frame();
        Assert.Equal(1f + m.snowball_grow_speed, m.snowball.transform.localScale.x, 4);
        Assert.Equal(1f / m.snowball.transform.localScale.x, m.snowball.drag, 4);
    }

    [Fact]
    public void a_footstep_starts_only_when_the_last_has_ended_at_the_sticks_strength () {
        winter_maingame_behavior m = rolling();
        AudioSource steps = m.kid.audioSource;
        // A step started at a stick value of 0.6 keeps volume 0.6 after the stick goes to 1. Only
        // the step after it ends, within 1 s, plays at 1.
        game.axis("Vertical", 0.6f);
        game.frame();
        Assert.True(steps.isPlaying);
        Assert.Equal(0.6f, steps.volume, 3);
        game.axis("Vertical", 1f);
        game.frame();
        Assert.Equal(0.6f, steps.volume, 3);
        play.until(() => !steps.isPlaying, 1f);
        game.frame();
        Assert.Equal(1f, steps.volume, 3);
    }

    [Fact]
    public void the_snowman_bows_within_bow_distance_only_and_not_again_while_bowing () {
        winter_maingame_behavior m = play.scene<winter_maingame_behavior>("winter");
        game.player = null;
        game.frame();
        winter_snowman_behavior snowman = (winter_snowman_behavior)Object.FindObjectOfType(typeof(winter_snowman_behavior));
        Vector3 camera = m.mainCamera.transform.position;
        // The snowman is put 0.1 beyond and then 0.1 within bow_distance of the camera along z.
        // The bow starts only inside that distance.
        snowman.transform.position = camera + new Vector3(0, 0, snowman.bow_distance + 0.1f);
        game.frame();
        Assert.False(snowman.animation.isPlaying);
        snowman.transform.position = camera + new Vector3(0, 0, snowman.bow_distance - 0.1f);
        game.frame();
        Assert.True(snowman.animation.isPlaying);
        // After 0.5 s more in range, normalizedTime is 0.5–0.6, so the later frames within range
        // did not restart the bow.
        play.frames(0.5f);
        Assert.InRange(snowman.animation["bow"].normalizedTime, 0.5f, 0.6f);
    }
}
