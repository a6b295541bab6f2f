using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The stand-in for the engine is one world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class play {
    // a new run with the example's scene of that name
    public static T scene<T> (string name) where T : MaingameAbstractBehavior {
        PlayerLoop.reset();
        game.load(name);
        return (T)game.maingame;
    }

    // runs frames until done says so; false when it never did
    public static bool until (Func<bool> done, float seconds = 60f) {
        for (int i = 0; i < seconds / Time.step; i++) {
            if (done()) {
                return true;
            }
            game.frame();
        }
        return done();
    }

    // plays the example's scene through, as the example's player does, and lists the states it
    // went through: as its debug label shows them, or as state reads them
    public static List<string> through<T> (string name, Func<T, object> state = null) where T : MaingameAbstractBehavior {
        T m = scene<T>(name);
        state = state ?? (s => s.debugLabel.text);
        List<string> states = new List<string>();
        until(() => {
            string now = state(m).ToString();
            if (now != "" && (states.Count == 0 || states[states.Count - 1] != now)) {
                states.Add(now);
            }
            return game.scene != name;
        }, 120f);
        return states;
    }

    public static void frames (float seconds) {
        until(() => false, seconds);
    }
}
