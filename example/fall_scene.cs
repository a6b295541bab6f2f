/*
 * Builds the fall scene for fall_maingame_behavior, with winter as the scene after it. It sets up
 * the kid and his clips, the camera leash, the fixed camera spots, two logs with leaf piles made
 * by log, and a balloon tunnel set apart near x = 100 with spinners made by balloon. It ends by
 * installing game.player, a closure that game.frame runs before each frame to set that frame's
 * input.
 */
using UnityEngine;

/// <summary>
/// Fall: the kid walks along fallen logs through the aspens and jumps into the leaf piles at their
/// ends; the last pile sends the camera through a tunnel of balloons.
/// </summary>
public static class fall_scene {
    public static fall_maingame_behavior build () {
        fall_maingame_behavior m = game.maingame_of<fall_maingame_behavior>("winter");

        m.controlsFader = game.add<controls_fader_behavior>("controls fader");
        m.controlsFader.controls = game.add<CanvasGroup>("controls hint");

        m.kid = game.add<fall_kid_behavior>("kid");
        m.kid.transform.position = new Vector3(0, 0, -1);
        // game.place takes a world position, so with the kid at z −1 the focus sits one unit above
        // him; the start camera aims at it below, so it must exist first.
        m.kid.camera_focus = game.place("camera focus", new Vector3(0, 1, -1), m.kid.transform);
        m.kid.model = game.add<animated_model_behavior>("kid model", m.kid.transform);
        // The true makes stand the default clip, the one a bare Animation.Play() starts.
        m.kid.model.animation.add_clip("stand", 1f, true);
        m.kid.model.animation.add_clip("jump up", 0.8f);
        m.kid.model.animation.add_clip("jump down", 0.8f);
        m.kid.model.animation.add_clip("down", 1f);

        m.camera_leash = game.add<camera_leash_behavior>("camera leash");
        m.kid_camera_pos = game.place("kid camera pos", new Vector3(0, 2, -5), m.camera_leash.transform);
        m.camera_leash.camera_pos = m.kid_camera_pos;

        // each log's end leads to its pile, and the pile to the next log's start
        m.forest = new GameObject("forest");
        // Both logs must exist before the transition camera aims at log[1]'s pile below; the
        // arguments are start, end and pile.
        m.log = new[] {
            log(m.forest.transform, new Vector3(0, 0.5f, 0), new Vector3(0, 0.5f, 8), new Vector3(0, 0, 10)),
            log(m.forest.transform, new Vector3(0, 0.5f, 11), new Vector3(4, 0.5f, 18), new Vector3(5, 0, 20)),
        };

        m.start_camera_pos = game.place("start camera pos", new Vector3(10, 8, -10));
        m.start_camera_pos.LookAt(m.kid.camera_focus);
        m.transition_camera_pos = game.place("transition camera pos", new Vector3(5, 6, 19));
        m.transition_camera_pos.LookAt(m.log[1].leaf_pile.transform);

        m.balloon_tunnel = game.add<fall_balloon_tunnel_behavior>("balloon tunnel");
        Transform tunnel = m.balloon_tunnel.transform;
        // The tunnel's points sit near x = 100, well away from the forest.
        m.balloon_tunnel.camera_start_pos = game.place("camera start pos", new Vector3(100, 0, 0), tunnel);
        m.balloon_tunnel.camera_end_pos = game.place("camera end pos", new Vector3(100, 0, 30), tunnel);
        m.balloon_tunnel.point_light = game.place("point light", new Vector3(100, 0, 0), tunnel);
        m.balloon_tunnel.start_sound = game.add<AudioSource>("tunnel start sound", tunnel);
        m.balloon_tunnel.start_sound.clip = new AudioClip("whoosh", 1f);
        balloon(tunnel, new Vector3(102, 1, 10), false).speed = new Vector3(0, 40, 0);
        balloon(tunnel, new Vector3(98, -1, 20), false).speed = new Vector3(0, 0, 90);
        constant_spin_behavior lantern = balloon(tunnel, new Vector3(101, 2, 25), true);
        lantern.speed = new Vector3(0, 0, 90);
        lantern.ignoreTimescale = true;
        lantern.randomStartRot = true;

        m.aspen_ambient_sound = game.add<ambient_sound_behavior>("aspen ambient sound");
        m.fire_ambient_sound = game.add<ambient_sound_behavior>("fire ambient sound");

        // turns the leash along the log and walks it; once on the first log, steps off sideways
        bool stepped = false;
        // Both flags persist in the closure across frames: stepped latches once, so the sidestep
        // happens at most once per build, and stepping lasts until the guard below fails.
        bool stepping = false;
        game.player = () => {
            // Clearing first means each frame holds only the one axis set below, or none.
            game.stop();
            if (m.state != fall_maingame_behavior.StateEnum.forest || m.debugLabel.text != "ready") {
                stepping = false;
                return;
            }
            if (!stepped && m.current_log == 0 && m.progress > 0.3f) {
                stepped = stepping = true;
            }
            // DeltaAngle is the shortest signed difference in degrees; a leash at 350 and a target
            // at 10 give 20.
            float turn = Mathf.DeltaAngle(m.camera_leash.y_angle, globals.get_y_angle(m.kid.transform.position, m.log[m.current_log].end_node.position));
            if (stepping) {
                game.axis("Horizontal", 1f);
            } else if (Mathf.Abs(turn) > 0.5f) {
                // At timeScale 1 deltaTime is 0.02, so with a rot_speed of 90 a 0.9° turn gives a
                // stick of 0.5, and 1.8° or more gives full stick.
                game.axis("RStickH", Mathf.Clamp(turn / (m.camera_leash.rot_speed * Time.deltaTime), -1f, 1f));
            } else {
                // Walks only once facing within 0.5°, so turning and walking never share a frame.
                game.axis("Vertical", 1f);
            }
        };
        return m;
    }

    static fall_log_behavior log (Transform forest, Vector3 start, Vector3 end, Vector3 pile) {
        fall_log_behavior l = game.add<fall_log_behavior>("log", forest);
        l.start_node = game.place("start node", start, l.transform);
        l.end_node = game.place("end node", end, l.transform);
        // The pile hangs under the forest, not the log, so it is its log's sibling.
        l.leaf_pile = game.add<fall_leaf_pile_behavior>("leaf pile", forest);
        l.leaf_pile.transform.position = pile;
        l.leaf_pile.model = new GameObject("leaves");
        l.leaf_pile.model.transform.parent = l.leaf_pile.transform;
        l.leaf_pile.vfx = game.add<ParticleSystem>("leaves flying", l.leaf_pile.transform);
        l.leaf_pile.gameObject.AddComponent<AudioSource>().clip = new AudioClip("rustle", 1f);
        return l;
    }

    static constant_spin_behavior balloon (Transform tunnel, Vector3 position, bool tilted) {
        constant_spin_behavior b = game.add<constant_spin_behavior>("balloon", tunnel);
        b.transform.position = position;
        if (tilted) {
            b.transform.eulerAngles = new Vector3(20, 30, 0);
        }
        return b;
    }
}
