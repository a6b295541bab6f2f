using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The engine's part: builds the scene that SceneManager asks for, gives the player's input before
/// each frame, runs the frame, and prints each scene it loads and each change of its debug label.
/// </summary>
public static class game {
    public static string scene;

    public static MaingameAbstractBehavior maingame;

    // the player's input for the next frame
    public static Action player;

    static string _label_text;

    static game () {
        SceneManager.build = load;
    }

    public static void load (string name) {
        print_label();
        Console.WriteLine("scene " + name);
        scene = name;
        player = null;
        switch (name) {
            case "init": maingame = init_scene.build(); break;
            case "spring": maingame = spring_scene.build(); break;
            case "summer": maingame = summer_scene.build(); break;
            case "fall": maingame = fall_scene.build(); break;
            case "winter": maingame = winter_scene.build(); break;
        }
        _label_text = "";
    }

    // false once the game quits
    public static bool frame () {
        player?.Invoke();
        bool running = PlayerLoop.run_frame();
        print_label();
        return running;
    }

    static void print_label () {
        if (maingame && maingame.debugLabel.text != _label_text) {
            _label_text = maingame.debugLabel.text;
            Console.WriteLine("  " + _label_text);
        }
    }

    public static T add<T> (string name, Transform parent = null) where T : Component {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        return g.AddComponent<T>();
    }

    public static Transform place (string name, Vector3 position, Transform parent = null) {
        Transform t = new GameObject(name).transform;
        t.parent = parent;
        t.position = position;
        return t;
    }

    // the scene's controller with its camera, its fade overlay (faded in from black), its debug
    // label and the scene that follows
    public static T maingame_of<T> (string next_scene) where T : MaingameAbstractBehavior {
        T m = add<T>("maingame");
        m.mainCamera = add<Camera>("main camera");
        m.fadeOut = add<CanvasGroup>("fade overlay");
        m.fadeOut.alpha = 1f;
        m.debugLabel = add<Text>("debug label");
        m.debug = true;
        m.nextScene = next_scene;
        return m;
    }

    // held down from the next frame on
    public static void axis (string name, float value) {
        Input.set_axis(name, value);
    }

    // lets go of the sticks and the keys
    public static void stop () {
        Input.clear(true);
    }

    // full stick from one point toward another, as the camera turns the stick into the world
    public static void walk (Transform camera, Vector3 from, Vector3 to) {
        Vector3 d = to - from;
        Vector3 r = camera.TransformDirection(1, 0, 0);
        Vector3 f = camera.TransformDirection(0, 0, 1);
        float h = (d.x * r.x + d.z * r.z) / (r.x * r.x + r.z * r.z);
        float v = (d.x * f.x + d.z * f.z) / (f.x * f.x + f.z * f.z);
        float most = Math.Max(Math.Abs(h), Math.Abs(v));
        axis("Horizontal", h / most);
        axis("Vertical", v / most);
    }
}
