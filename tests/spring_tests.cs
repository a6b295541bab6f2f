/*
 * Checks the spring scene: its state sequence, the stick dead zone, the mine walkways, ambient
 * sound fades, missing animation clips and the kid's short-way turn.
 */
using UnityEngine;
using Xunit;

public class spring_tests {
    [Fact]
    public void the_playthrough_reaches_the_next_scene_through_each_state () {
        // No state selector is passed, so play.through records the debug label text.
        Assert.Equal(new[] { "start", "room", "room_to_mine", "mine", "mine_to_room", "end" }, play.through<spring_maingame_behavior>("spring"));
        Assert.Equal("summer", game.scene);
    }

    [Fact]
    public void stick_input_below_a_tenth_neither_moves_nor_turns_the_kid () {
        spring_maingame_behavior m = play.scene<spring_maingame_behavior>("spring");
        game.player = null;
        play.until(() => m.debugLabel.text == "room");
        Quaternion turn = m.kid.transform.rotation;
        // Both axes at 0.05 for a full second leave the position exactly zero and the rotation
        // unchanged.
        game.axis("Horizontal", 0.05f);
        game.axis("Vertical", 0.05f);
        play.frames(1f);
        Assert.Equal(Vector3.zero, m.kid.transform.position);
        Assert.Equal(turn, m.kid.transform.rotation);

        // At 0.2 the kid moves within a single frame.
        game.axis("Vertical", 0.2f);
        game.frame();
        Assert.NotEqual(Vector3.zero, m.kid.transform.position);
    }

    [Fact]
    public void in_the_mine_nobody_moves_until_the_walkways_are_at_full_height () {
        spring_maingame_behavior m = play.scene<spring_maingame_behavior>("spring");
        play.until(() => m.debugLabel.text == "mine");
        game.player = null;
        game.axis("Vertical", 1f);
        Vector3 start = m.mine.camera_holder.position;
        // With forward held, the walkways' localScale.y must reach 1 within 1.1 s while the camera
        // holder stays put. The holder moves on the very next frame.
        Assert.True(play.until(() => m.mine.walkways.localScale.y >= 1f, 1.1f));
        Assert.Equal(start, m.mine.camera_holder.position);
        game.frame();
        Assert.NotEqual(start, m.mine.camera_holder.position);
    }

    [Fact]
    public void an_ambient_sound_starts_silent_and_fades_in_and_out_in_about_a_second () {
        spring_maingame_behavior m = play.scene<spring_maingame_behavior>("spring");
        game.frame();
        AudioSource cave = m.cave_sound.audioSource;
        // Volume is 0 one frame after load. FadeIn gives 0.8–0.95 after 0.9 s and exactly 1 by 1.1
        // s, and FadeOut reaches 0 within 1.1 s.
        Assert.Equal(0f, cave.volume);
        m.cave_sound.FadeIn();
        play.frames(0.9f);
        Assert.InRange(cave.volume, 0.8f, 0.95f);
        play.frames(0.2f);
        Assert.Equal(1f, cave.volume);
        m.cave_sound.FadeOut();
        play.frames(1.1f);
        Assert.Equal(0f, cave.volume);
    }

    [Fact]
    public void the_model_ignores_a_clip_its_animation_lacks () {
        spring_maingame_behavior m = play.scene<spring_maingame_behavior>("spring");
        // A layer is set for "wave", yet playing it starts nothing, while "squat" plays.
        m.kid.model.SetAnimationLayer("wave", 1);
        m.kid.model.PlayAnimation("wave");
        Assert.False(m.kid.model.animation.isPlaying);
        m.kid.model.PlayAnimation("squat");
        Assert.True(m.kid.model.animation.IsPlaying("squat"));
    }

    [Fact]
    public void the_kid_turns_the_short_way_round_and_ends_at_rotate_time () {
        spring_maingame_behavior m = play.scene<spring_maingame_behavior>("spring");
        game.player = null;
        m.kid.transform.eulerAngles = new Vector3(0, 350, 0);
        // The target heading is 10°, and from 350 the short way crosses 360: after one frame y
        // reads 351–352, after rotate_time − 0.03 s it reads 8–9.9, and the next frame lands on
        // 10.
        m.kid.lookat_by_cart(new Vector3(Mathf.Sin(10 * Mathf.Deg2Rad), 0, Mathf.Cos(10 * Mathf.Deg2Rad)));
        game.frame();
        Assert.InRange(m.kid.transform.eulerAngles.y, 351f, 352f);
        play.frames(m.kid.rotate_time - 0.03f);
        Assert.InRange(m.kid.transform.eulerAngles.y, 8f, 9.9f);
        game.frame();
        Assert.Equal(10f, m.kid.transform.eulerAngles.y, 2);
    }
}
