using UnityEngine;

/// <summary>
/// Winter: the kid rolls a snowball across the snowfield until it is big enough for an igloo, goes
/// in, walks through the palace inside to the throne for a cocoa, and ends up in the kitchen.
/// </summary>
public static class winter_scene {
    public static winter_maingame_behavior build () {
        winter_maingame_behavior m = game.maingame_of<winter_maingame_behavior>("init");

        m.snowfield = new GameObject("snowfield");
        m.kid = game.add<winter_kid_behavior>("kid");
        m.kid.transform.position = new Vector3(0, 0, -10);
        m.kid.gameObject.AddComponent<AudioSource>().clip = new AudioClip("footstep", 0.4f);
        m.snowball = game.add<Rigidbody>("snowball", m.snowfield.transform);
        m.snowball.transform.position = new Vector3(0, 0.5f, -8);
        m.kid.gameObject.AddComponent<snowball_push_behavior>().snowball = m.snowball;
        m.snowball_trail = game.add<TrailRenderer>("snowball trail", m.snowfield.transform);

        winter_snowman_behavior snowman = game.add<winter_snowman_behavior>("snowman", m.snowfield.transform);
        snowman.transform.position = new Vector3(1, 1, -11);
        snowman.camera_pos = m.mainCamera.transform;
        Animation bow = snowman.gameObject.AddComponent<Animation>();
        bow.playAutomatically = false;
        bow.add_clip("bow", 1f);

        // the entrance faces the way the camera looked when the igloo appeared
        m.igloo = game.add<winter_igloo_behavior>("igloo");
        m.igloo.transform.localScale = new Vector3(3, 3, 3);
        m.igloo.camera_pos = game.place("igloo camera pos", new Vector3(0, 0.9f, -1.8f), m.igloo.transform);

        m.camera_leash = game.add<camera_leash_behavior>("camera leash");
        m.camera_leash.camera_pos = game.place("leash camera pos", new Vector3(0, 2, -4), m.camera_leash.transform);

        m.palace = game.add<winter_palace_behavior>("palace");
        m.palace.camera_pos = game.place("palace camera pos", new Vector3(50, 1.5f, 0), m.palace.transform);
        m.palace.ending_camera_pos = game.place("throne camera pos", new Vector3(50, 1.5f, 12), m.palace.transform);
        m.palace.ending_camera_pos.eulerAngles = new Vector3(20, 180, 0);
        m.palace.cocoa = game.add<Animation>("cocoa", m.palace.transform);
        m.palace.cocoa.playAutomatically = false;
        m.palace.cocoa.add_clip("pour", 2f);
        m.palace.cocoa.gameObject.AddComponent<AudioSource>().clip = new AudioClip("pouring", 2f);

        m.kitchen = game.add<winter_kitchen_behavior>("kitchen");
        m.kitchen.camera_pos = game.place("kitchen camera pos", new Vector3(-50, 1.5f, 0), m.kitchen.transform);
        m.kitchen.camera_pos.gameObject.AddComponent<Animation>().add_clip("look round the kitchen", 2f);

        m.slurp_sound = game.add<AudioSource>("slurp sound");
        m.slurp_sound.clip = new AudioClip("slurp", 1f);

        // walks the ball ahead until the igloo appears, walks into it, then through the palace to
        // the throne
        Transform view = m.mainCamera.transform;
        game.player = () => {
            game.stop();
            if (m.snowball.gameObject.activeSelf) {
                game.walk(view, m.kid.transform.position, m.snowball.transform.position);
            } else if (m.snowfield.activeSelf) {
                game.walk(view, m.kid.transform.position, m.igloo.transform.position);
            } else if (m.palace.gameObject.activeSelf) {
                game.walk(view, view.position, m.palace.ending_camera_pos.position);
            }
        };
        return m;
    }
}
