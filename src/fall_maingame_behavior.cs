/*
 * Runs the fall scene as a state machine advanced in FixedUpdate. After a fade-in and start_wait,
 * the camera glides to the kid; in the forest phase the player turns the camera rig and walks the
 * kid along the logs in order. Reaching the last log's end slows time until its leaf pile bursts,
 * then a timed balloon tunnel runs. The ending glides the camera back to the kid, fades out and
 * loads nextScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class fall_maingame_behavior : MaingameAbstractBehavior {
    public controls_fader_behavior controlsFader;

    public camera_leash_behavior camera_leash;

    public float start_wait = 3f;

    public float ending_duration = 1f;

    public fall_kid_behavior kid;

    public float kid_move_speed = 5f;

    public float log_path_width = 0.25f;

    public GameObject forest;

    public fall_balloon_tunnel_behavior balloon_tunnel;

    public Transform start_camera_pos;

    public Transform kid_camera_pos;

    public Transform transition_camera_pos;

    /// <summary>
    /// Index into log for the path the kid is on; it advances when the kid reaches a log's end
    /// node.
    /// </summary>
    public int current_log;

    /// <summary>
    /// Reused by each state: position along the current log in the forest, otherwise the completed
    /// share of the camera glide, tunnel or ending; it is reset between states.
    /// </summary>
    public float progress;

    public fall_log_behavior[] log;

    public ambient_sound_behavior aspen_ambient_sound;

    public ambient_sound_behavior fire_ambient_sound;

    public enum StateEnum { start, forest, transition, balloons, ending }
    public StateEnum state;

    /// <summary>
    /// Hides the controls until the intro glide enables their fader, shows the forest, and detaches
    /// the camera so later world positions are not offset by a parent.
    /// </summary>
    protected override void Start () {
        base.Start();

        controlsFader.controls.alpha = 0;
        controlsFader.enabled = false;

        forest.SetActive(true);
        balloon_tunnel.gameObject.SetActive(false);

        mainCamera.transform.parent = null;
        mainCamera.transform.position = start_camera_pos.position;
        mainCamera.transform.rotation = start_camera_pos.rotation;

        // The kid reads log data and state through this reference in its own Update.
        kid.maingame = this;

        aspen_ambient_sound.FadeIn();
    }

    /// <summary>
    /// Estimates the kid's position along the log from its distances to the two nodes: 1 from the
    /// start and 3 from the end gives 0.25. The estimate is exact only on the segment itself.
    /// </summary>
    void calculate_log_progress () {
        float d1 = Vector3.Distance(kid.transform.position, log[current_log].start_node.position);
        float d2 = Vector3.Distance(kid.transform.position, log[current_log].end_node.position);

        progress = d1 / (d1 + d2);
    }

    public Vector3 nearest_log_point () {
        return Vector3.Lerp(log[current_log].start_node.position, log[current_log].end_node.position, progress);
    }

    /// <summary>
    /// Restores timeScale to 1 after the 0.6 slow-down, swaps the forest for the tunnel and puts
    /// the camera at the tunnel's start.
    /// </summary>
    void start_balloon_tunnel () {
        Time.timeScale = 1f;

        forest.SetActive(false);
        balloon_tunnel.gameObject.SetActive(true);

        mainCamera.transform.position = balloon_tunnel.camera_start_pos.position;
        mainCamera.transform.rotation = balloon_tunnel.camera_start_pos.rotation;

        progress = 0;

        balloon_tunnel.start_sound.Play();

        aspen_ambient_sound.FadeOut();
        fire_ambient_sound.FadeIn();

        state = StateEnum.balloons;
    }

    void end_balloon_tunnel () {
        forest.SetActive(true);
        balloon_tunnel.gameObject.SetActive(false);

        kid_camera_pos.LookAt(kid.camera_focus);

        // Play with no name plays the Animation's default clip.
        kid.model.animation.Play();

        progress = 0;

        aspen_ambient_sound.FadeIn();
        fire_ambient_sound.FadeOut();

        state = StateEnum.ending;
    }

    void start_transition () {
        //slow it down so the particle system foxils are still animating
        Time.timeScale = 0.6f;
        state = StateEnum.transition;
    }

    /// <summary>
    /// The right stick turns the rig and raises the crane, whose setter clamps the height to its
    /// range; the rig then sits that high above the kid, and the camera copies kid_camera_pos.
    /// </summary>
    void forest_update () {
        //leash update
        camera_leash.transform.eulerAngles += new Vector3(0, Input.GetAxis("RStickH") * camera_leash.rot_speed * Time.deltaTime);
        camera_leash.crane.current += Input.GetAxis("RStickV") * camera_leash.rise_speed * Time.deltaTime;
        camera_leash.transform.position = kid.transform.position + new Vector3(0, camera_leash.crane.current);

        //kid update
        kid_camera_pos.LookAt(kid.camera_focus);

        mainCamera.transform.position = kid_camera_pos.position;
        mainCamera.transform.rotation = kid_camera_pos.rotation;

        // Input moves the kid only while it is ready, so jumps and turns are not interrupted;
        // movement directions are relative to the rig's facing.
        if (kid.state == fall_kid_behavior.StateEnum.ready) {
            kid.transform.position += (camera_leash.transform.TransformDirection(Input.GetAxis("Horizontal") * kid_move_speed * Time.deltaTime, 0, Input.GetAxis("Vertical") * kid_move_speed * Time.deltaTime));
            calculate_log_progress();

            // When off the path, the kid jumps to a point 2 units from the nearest log point in
            // the direction it strayed; straying 0.3 east, for example, lands it 2 east of the
            // log.
            if (Vector3.Distance(kid.transform.position, nearest_log_point()) > log_path_width) {
                Vector3 jump_end_point = (Vector3.Normalize(kid.transform.position - nearest_log_point()) * 2) + nearest_log_point();
                kid.jump_down(jump_end_point);
            } else if (Vector3.Distance(kid.transform.position, log[current_log].end_node.position) < log_path_width) {
                kid.jump_down(log[current_log].leaf_pile.transform.position);

                if (current_log < log.Length - 1) {
                    current_log++;
                    progress = 0;
                } else {
                    start_transition();
                }
            }
        }
    }

    void transition_update () {
        // This local progress follows the kid's jump clip, so the camera swings to
        // transition_camera_pos as the kid falls into the pile.
        float progress = kid.jump_down_progress;

        mainCamera.transform.position = Vector3.Lerp(kid_camera_pos.position, transition_camera_pos.position, progress);
        mainCamera.transform.rotation = Quaternion.Slerp(kid_camera_pos.rotation, transition_camera_pos.rotation, progress);

        // The pile's model is hidden when the kid's closeness makes it explode, and that ends the
        // transition.
        if (!log[current_log].leaf_pile.model.activeSelf)
            start_balloon_tunnel();
    }

    void ending_update () {
        // Over ending_duration seconds the camera returns to the kid; after that, each step fades
        // the ambient sound and raises the overlay, and nextScene loads once the overlay is
        // opaque.
        progress += Time.deltaTime / ending_duration;

        mainCamera.transform.position = Vector3.Lerp(transition_camera_pos.position, kid_camera_pos.position, progress);
        mainCamera.transform.rotation = Quaternion.Slerp(transition_camera_pos.rotation, kid_camera_pos.rotation, progress);

        if (progress >= 1) {
            aspen_ambient_sound.FadeOut();
            fadeOut.alpha += Time.deltaTime;
            if (fadeOut.alpha >= 1) {
                LoadNextScene();
            }
        }
    }

    void balloon_tunnel_update () {
        // With duration 3, for example, progress grows by a third each second; the point light
        // rides along with the camera.
        progress += Time.deltaTime / balloon_tunnel.duration;

        mainCamera.transform.position = balloon_tunnel.position(progress);

        balloon_tunnel.point_light.position = mainCamera.transform.position;

        if (progress >= 1) {
            end_balloon_tunnel();
        }
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so every timing here advances
    /// per physics step.
    /// </summary>
    void FixedUpdate () {
        switch (state) {
            case StateEnum.start: {
                fadeOut.alpha -= Time.deltaTime;

                // When start_wait runs out, the camera glides to kid_camera_pos over about one
                // second. Then the forest phase starts and the kid is set to down, which makes it
                // jump onto the first log's start.
                if (start_wait > 0) {
                    start_wait -= Time.deltaTime;
                } else {
                    progress += Time.deltaTime;

                    mainCamera.transform.position = Vector3.Lerp(start_camera_pos.position, kid_camera_pos.position, progress);
                    mainCamera.transform.rotation = Quaternion.Slerp(start_camera_pos.rotation, kid_camera_pos.rotation, progress);

                    if (progress > 1f) {
                        progress = 0f;
                        state = StateEnum.forest;
                        kid.state = fall_kid_behavior.StateEnum.down;
                    }

                    // Enabling the fader here starts its countdown only when the glide begins.
                    if (controlsFader && !controlsFader.enabled)
                        controlsFader.enabled = true;
                }

                break;
            }
            case StateEnum.forest: {
                forest_update();
                break;
            }
            case StateEnum.transition: {
                transition_update();
                break;
            }
            case StateEnum.balloons: {
                balloon_tunnel_update();
                break;
            }
            case StateEnum.ending: {
                ending_update();
                break;
            }
        }

        // Shows the kid's state; the label is visible only when debug is set.
        debugLabel.text = kid.state.ToString();
    }
}
