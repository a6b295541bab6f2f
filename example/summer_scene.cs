using UnityEngine;

/// <summary>
/// Summer: the kid pumps the park's swing higher and higher until he flies off it over the forest,
/// then the camera comes back to the swing and zooms out.
/// </summary>
public static class summer_scene {
    public static summer_maingame_behavior build () {
        summer_maingame_behavior m = game.maingame_of<summer_maingame_behavior>("fall");

        m.park = new GameObject("park");
        m.swing_fulcrum = game.add<Rigidbody>("swing fulcrum", m.park.transform);
        m.swing_fulcrum.transform.position = new Vector3(0, 3, 0);
        game.add<pendulum_behavior>("swing hinge", m.swing_fulcrum.transform).body = m.swing_fulcrum;
        Transform seat = game.place("swing seat", new Vector3(0, 0.5f, 0), m.swing_fulcrum.transform);
        m.kid = game.place("kid", new Vector3(0, 0.5f, 0), seat);
        summer_swing_audio_behavior creak = seat.gameObject.AddComponent<summer_swing_audio_behavior>();
        creak.fulcrum = m.swing_fulcrum;
        creak.swing_back_sfx = new AudioClip("swing back", 0.5f);
        creak.swing_forward_sfx = new AudioClip("swing forward", 0.5f);

        m.starting_camera_pos = game.place("starting camera pos", new Vector3(6, 1.5f, 0));
        m.starting_camera_pos.LookAt(seat);
        m.halfway_camera_pos = game.place("halfway camera pos", new Vector3(3, 1.5f, -3));
        m.halfway_camera_pos.LookAt(m.swing_fulcrum.transform);
        m.ending_camera_pos = game.place("ending camera pos", new Vector3(0, 1.2f, -1.5f));
        m.ending_camera_pos.eulerAngles = new Vector3(-30, 0, 0);

        m.forest = new GameObject("forest");
        m.forest.transform.position = new Vector3(0, 0, 6);
        game.place("pine", new Vector3(2, -20, 10), m.forest.transform);
        m.geese = new GameObject("geese");
        m.geese.transform.eulerAngles = new Vector3(0, 90, 0);
        game.add<constant_movement_behavior>("goose", m.geese.transform).speed = new Vector3(0, 0, 2);

        m.cicadas_sound = game.add<ambient_sound_behavior>("cicadas sound");
        m.wind_sound = game.add<ambient_sound_behavior>("wind sound");

        // pumps in step with the swing as it passes its low point, and in flight banks for a while
        game.player = () => {
            game.stop();
            if (m.state == summer_maingame_behavior.StateEnum.swing && Mathf.Abs(Mathf.DeltaAngle(m.swing_fulcrum.transform.eulerAngles.x, 0f)) < 10f) {
                game.axis("Vertical", m.swing_fulcrum.angularVelocity.x > 0 ? 1f : -1f);
            } else if (m.flyingSubstate == summer_maingame_behavior.FlyingSubstateEnum.Main && m.forest.transform.position.z > 3f) {
                game.axis("Horizontal", 1f);
            }
        };
        return m;
    }
}
