/*
 * Runs the spring scene in FixedUpdate. After a fade-in the player walks the kid around the room;
 * at the fort entrance the kid squats and a transition animation carries the camera into the mine.
 * There the walkways grow and the player flies the camera until reaching the exit point. The
 * camera then slides to the exit, the room returns, and the camera pulls back to the starting view
 * before fading to nextScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class spring_maingame_behavior : MaingameAbstractBehavior {
    public spring_kid_behavior kid;

    public float fort_entrance_distance = 0.25f;

    public float kid_move_speed = 5f;

    public float end_transition_time = 2f;

    public float end_wait_time = 2f;

    public GameObject room;

    public spring_mine_behavior mine;

    public Transform starting_camera_pos;

    public Transform fort_entrance;

    public MeshRenderer transition_quad;

    public Animation room_to_mine_transition;

    public Transform room_to_mine_camera_pos;

    public ambient_sound_behavior rain_sound;

    public ambient_sound_behavior cave_sound;

    public enum StateEnum {start, room, room_to_mine, mine, mine_to_room, end}
    
    internal StateEnum state;

    /// <summary>
    /// Elapsed seconds or fraction for the current timed step; it is reset to 0 whenever a new step
    /// starts.
    /// </summary>
    float _progress;

    //stored while transitioning to and from the mine
    Quaternion _previous_rot;

    // Start is called before the first frame update
    protected override void Start () {
        base.Start();

        transition_quad.enabled = false;

        room.SetActive(true);
        mine.active = false;
        // The walkways start squashed to a tenth of their height, and mine_update grows them back.
        mine.walkways.localScale = new Vector3(1f, 0.1f, 1f);

        mainCamera.transform.parent = null;
        mainCamera.transform.position = starting_camera_pos.position;
        mainCamera.transform.LookAt(kid.camera_focus);

        rain_sound.FadeIn();
    }

    /// <summary>
    /// The camera turns stick input into world space, and the result is flattened to XZ. Below a
    /// squared length of 0.01 (about 0.1 of stick deflection) the kid neither moves nor turns.
    /// </summary>
    void move_kid () {
        Vector3 d = mainCamera.transform.TransformDirection(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        if (d.sqrMagnitude > 0.01f) {
            kid.transform.position += new Vector3(d.x, 0f, d.z) * kid_move_speed * Time.deltaTime;
            kid.lookat_by_cart(d);
        }
    }

    void room_update () {
        move_kid();
        mainCamera.transform.LookAt(kid.camera_focus);
    }

    /// <summary>
    /// Runs when the camera reaches the mine exit. The room returns, the kid turns around and
    /// unsquats, and the camera starts at the kid's focus looking straight down; that rotation is
    /// cached as the start of the end glide.
    /// </summary>
    void return_to_room () {
        _progress = 0;

        mine.active = false;
        room.SetActive(true);
        transition_quad.enabled = false;

        //do a 180 on his orig rotation to face the other way (ie, towards the entrance to the fort)
        kid.transform.Rotate(new Vector3(0, 180, 0));

        kid.model.PlayAnimation("unsquat");

        // Camera ends at kid (will be moving towards starting camera pos)
        mainCamera.transform.position = kid.camera_focus.position;
        mainCamera.transform.rotation = Quaternion.LookRotation(Vector3.down);

        //cache for transition
        _previous_rot = mainCamera.transform.rotation;

        cave_sound.FadeOut();
        rain_sound.FadeIn();

        state = StateEnum.end;
    }

    void mine_update () {
        //after we're all the way down the ladder
        if (_progress >= 1) {
            // While exploring, the left stick moves the camera holder flat relative to the view;
            // the right stick pitches the camera with its vertical axis and yaws it with its
            // horizontal axis.
            Vector3 d = mainCamera.transform.TransformDirection(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            Vector3 t = new Vector3(Input.GetAxis("RStickV"), Input.GetAxis("RStickH"), 0) * mine.camera_holder_rot_speed * Time.deltaTime;

            mine.camera_holder.position += new Vector3(d.x, 0f, d.z) * mine.move_speed * Time.deltaTime;

            //-85 is straight up, 85 is straight down
            mainCamera.transform.eulerAngles = globals.clamp_euler_xz(mainCamera.transform.eulerAngles + t, 85f);

            // The camera follows the holder; coming within exit_distance of the exit point caches
            // the rotation and starts the move to the exit.
            mainCamera.transform.position = mine.camera_holder.position;

            //exit point
            if (Vector3.Distance(mainCamera.transform.position, mine.exit_point.position) < mine.exit_distance) {
                state = StateEnum.mine_to_room;
                _progress = 0;
                _previous_rot = mainCamera.transform.rotation;
            }
        } else {
            // During the first second the walkways grow from 0.1 to full height; Lerp clamps, so
            // they stop at exactly 1.
            _progress += Time.deltaTime;

            float f = Mathf.Lerp(0.1f, 1, _progress);
            mine.walkways.localScale = new Vector3(1f, f, 1f);
        }
    }

    void FixedUpdate () {
        switch (state) {
            //while starting, wait for the fade out to finish
            case StateEnum.start: {
                fadeOut.alpha -= Time.deltaTime;
                if (fadeOut.alpha <= 0) {
                    state = StateEnum.room;
                }
                break;
            }
            case StateEnum.room: {
                room_update();

                // Only horizontal distance counts, so the kid's height has no effect on entering
                // the fort.
                if (Vector2.Distance(Vector2.zero, globals.xz(kid.transform.position - fort_entrance.position)) < fort_entrance_distance) {
                    kid.model.PlayAnimation("squat");
                    // spring_kid_behavior runs update_rotation in its own Update, so this turn
                    // still animates while input is ignored.
                    kid.lookat_ignore_y(transition_quad.transform.position);

                    // kid and camera are now static
                    state = StateEnum.room_to_mine;

                    room_to_mine_transition.Play();
                    _progress = 0;
                }
                break;
            }
            case StateEnum.room_to_mine: {
                // While the clip plays, the camera sits at room_to_mine_camera_pos and turns from
                // facing the kid to that point's rotation over one second.
                if (room_to_mine_transition.isPlaying) {
                    mainCamera.transform.position = room_to_mine_camera_pos.position;

                    _progress += Time.deltaTime;
                    mainCamera.transform.rotation = Quaternion.Slerp(Quaternion.LookRotation(kid.camera_focus.position - mainCamera.transform.position), room_to_mine_camera_pos.rotation, _progress);
                } else {
                    // When the clip ends, the room is swapped for the mine, and the camera is
                    // placed at the holder looking up, as mine_update expects.
                    room.SetActive(false);
                    mine.active = true;
                    mainCamera.transform.position = mine.camera_holder.position;
                    mainCamera.transform.eulerAngles = new Vector3(-85, 0, 0);

                    //reset progress to be used in mine_update
                    _progress = 0;

                    state = StateEnum.mine;

                    rain_sound.FadeOut();
                    cave_sound.FadeIn();
                }

                break;
            }
            case StateEnum.mine: {
                mine_update();
                break;
            }
            case StateEnum.mine_to_room: {
                _progress += Time.deltaTime;

                // One-second move from the holder to the exit point.
                mainCamera.transform.rotation = Quaternion.Slerp(_previous_rot, mine.exit_point.rotation, _progress);
                mainCamera.transform.position = Vector3.Lerp(mine.camera_holder.position, mine.exit_point.position, _progress);

                if (_progress >= 1) {
                    return_to_room();
                }

                break;
            }
            case StateEnum.end: {
                // With end_transition_time 2 and end_wait_time 2, the camera arrives after 2
                // seconds at _progress 1. The clamped Lerp holds it there until _progress reaches
                // 2, and then the fade to nextScene begins.
                _progress += Time.deltaTime / end_transition_time;

                mainCamera.transform.position = Vector3.Lerp(kid.camera_focus.position, starting_camera_pos.position, _progress);
                mainCamera.transform.rotation = Quaternion.Slerp(_previous_rot, starting_camera_pos.rotation, _progress);

                if (_progress >= 1 + end_wait_time / end_transition_time) {
                    rain_sound.FadeOut();

                    fadeOut.alpha += Time.deltaTime;
                    if (fadeOut.alpha >= 1f) {
                        LoadNextScene();
                    }
                }

                break;
            }
        }

        // Shows the current state; the label is visible only when debug is set.
        debugLabel.text = state.ToString();
    }
}
