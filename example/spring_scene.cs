using UnityEngine;

/// <summary>
/// Spring: the kid walks through the rainy room to his fort, squats into the mine below it, and the
/// player looks and walks along the walkways to the way out.
/// </summary>
public static class spring_scene {
    public static spring_maingame_behavior build () {
        spring_maingame_behavior m = game.maingame_of<spring_maingame_behavior>("summer");

        m.kid = game.add<spring_kid_behavior>("kid");
        m.kid.camera_focus = game.place("camera focus", new Vector3(0, 1, 0), m.kid.transform);
        m.kid.model = game.add<animated_model_behavior>("kid model", m.kid.transform);
        m.kid.model.animation.playAutomatically = false;
        m.kid.model.animation.add_clip("squat", 1f);
        m.kid.model.animation.add_clip("unsquat", 1f);

        m.room = new GameObject("room");
        game.place("bed", new Vector3(-3, 0, 2), m.room.transform);
        m.starting_camera_pos = game.place("starting camera pos", new Vector3(0, 5, -6));
        m.starting_camera_pos.LookAt(m.kid.camera_focus);
        m.fort_entrance = game.place("fort entrance", new Vector3(3, 0, 5), m.room.transform);
        m.transition_quad = game.add<MeshRenderer>("transition quad", m.room.transform);
        m.transition_quad.transform.position = new Vector3(3, 1, 6.5f);
        m.room_to_mine_transition = game.add<Animation>("room to mine transition");
        m.room_to_mine_transition.playAutomatically = false;
        m.room_to_mine_transition.add_clip("into the fort", 1.5f);
        m.room_to_mine_camera_pos = game.place("room to mine camera pos", new Vector3(3, 1.5f, 3.5f));
        m.room_to_mine_camera_pos.LookAt(m.transition_quad.transform);

        m.mine = game.add<spring_mine_behavior>("mine");
        m.mine.transform.position = new Vector3(0, -20, 0);
        m.mine.camera_holder = game.place("camera holder", new Vector3(0, -18.5f, 0), m.mine.transform);
        m.mine.walkways = game.place("walkways", new Vector3(0, -20, 3), m.mine.transform);
        m.mine.exit_point = game.place("exit point", new Vector3(0, -18.5f, 6), m.mine.transform);
        m.mine.exit_point.eulerAngles = new Vector3(-60, 0, 0);

        m.rain_sound = game.add<ambient_sound_behavior>("rain sound");
        m.cave_sound = game.add<ambient_sound_behavior>("cave sound");

        // walks to the fort; in the mine, once the walkways have grown, tilts the view down to
        // level and walks to the way out
        Transform view = m.mainCamera.transform;
        game.player = () => {
            game.stop();
            if (m.room.activeSelf && m.debugLabel.text == "room") {
                game.walk(view, m.kid.transform.position, m.fort_entrance.position);
            } else if (m.mine.gameObject.activeSelf && m.mine.walkways.localScale.y >= 1f) {
                if (Mathf.Abs(Mathf.DeltaAngle(view.eulerAngles.x, 0f)) > 2f) {
                    game.axis("RStickV", 1f);
                } else {
                    game.walk(view, view.position, m.mine.exit_point.position);
                }
            }
        };
        return m;
    }
}
