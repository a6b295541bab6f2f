using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The title: it fades in, Space goes on to the first season, and Escape quits.
/// </summary>
public static class init_scene {
    public static int visits;

    public static init_maingame_behavior build () {
        init_maingame_behavior m = game.maingame_of<init_maingame_behavior>("spring");

        game.add<quit_listener_behavior>("quit listener");

        decoration("blossoms", 3, 4, 5);
        decoration("sunflowers", 6, 7, 8);
        decoration("pumpkins", 9, 10, 11);
        decoration("snowman", 12, 1, 2);

        // the first time the player starts the game; back at the title, he quits
        KeyCode key = visits++ == 0 ? KeyCode.Space : KeyCode.Escape;
        bool pressed = false;
        game.player = () => {
            if (m.fadeOut.alpha <= 0f && !pressed) {
                pressed = true;
                Console.WriteLine("  faded in, showing " + shown() + "; quit listeners: " + listeners() + "; the player presses " + key);
                Input.press(key);
            }
        };
        return m;
    }

    public static int listeners () {
        return GameObject.all.FindAll(g => g.GetComponent<quit_listener_behavior>()).Count;
    }

    static string shown () {
        return string.Join(", ", GameObject.all.FindAll(g => g.GetComponent<SeasonalObjectBehavior>() && g.activeSelf).ConvertAll(g => g.name));
    }

    static void decoration (string name, params int[] months) {
        game.add<SeasonalObjectBehavior>(name).monthsActive = new List<int>(months);
    }
}
