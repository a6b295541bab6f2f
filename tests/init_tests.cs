/*
 * Checks the init scene: which key loads the next scene, Escape quitting while a single quit
 * listener survives a reload, and seasonal objects that show only in their listed months.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class init_tests {
    [Fact]
    public void space_after_the_fade_in_loads_the_next_scene () {
        init_maingame_behavior m = play.scene<init_maingame_behavior>("init");
        game.player = null;
        Input.press(KeyCode.Space);
        // Two seconds let the fade-in end (fadeOut.alpha at or below 0). The Space pressed before
        // that and the Return pressed after it must both leave m alive.
        play.frames(2f);
        Assert.True(m.fadeOut.alpha <= 0f);
        Input.press(KeyCode.Return);
        play.frames(2f);
        Assert.True(m, "Space during the fade-in, or another key, loads nothing");

        Input.press(KeyCode.Space);
        // The second argument caps the wait at 2 s. `!m` turns true through Object's bool
        // conversion once the load has destroyed the behavior.
        Assert.True(play.until(() => !m, 2f));
        Assert.Equal(m.nextScene, game.scene);
    }

    [Fact]
    public void escape_quits_and_one_listener_lives_on_across_loads () {
        play.scene<init_maingame_behavior>("init");
        game.frame();
        quit_listener_behavior first = (quit_listener_behavior)UnityEngine.Object.FindObjectOfType(typeof(quit_listener_behavior));
        SceneManager.LoadScene("init");
        game.frame();
        game.player = null;
        game.frame();
        Assert.True(first);
        // After init is loaded again, the first listener still exists and init_scene.listeners()
        // counts exactly 1, so the reload did not leave a second one.
        Assert.Equal(1, init_scene.listeners());

        Input.press(KeyCode.Escape);
        // game.frame returning false is taken as the quit that Escape causes.
        Assert.False(game.frame());
    }

    [Fact]
    public void a_seasonal_object_shows_only_in_its_months () {
        int month = DateTime.Now.Month;
        foreach (bool in_season in new[] { true, false }) {
            play.scene<init_maingame_behavior>("init");
            SeasonalObjectBehavior s = (SeasonalObjectBehavior)UnityEngine.Object.FindObjectOfType(typeof(SeasonalObjectBehavior));
            // month % 12 + 1 is the following month, wrapping 12 round to 1, so the out-of-season
            // case never matches the current month.
            s.monthsActive = new List<int> { in_season ? month : month % 12 + 1 };
            game.frame();
            Assert.Equal(in_season, s.gameObject.activeSelf);
        }
    }
}
