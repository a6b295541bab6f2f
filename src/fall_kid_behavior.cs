/*
 * Drives the fall scene's kid through a jump cycle. Once fall_maingame_behavior sets the state to
 * down, the kid turns and jumps onto the nearest log point, then stays ready while the maingame
 * moves it. A jump_down call sends it off the log, after which it lands, turns back and jumps up
 * again. The maingame reference must be set before Update reaches these states.
 */
using UnityEngine;

public class fall_kid_behavior : moveable_kid_behavior {
    internal fall_maingame_behavior maingame;

    public enum StateEnum { waiting, down, jumping_up, jumping_down, up, ready }
    internal StateEnum state;
    public bool rotating { get { return _rot_progress < 1f; }}

    public float jump_down_progress {
        get {
            //jump anim is in override if jump_down is playing, in base state otherwise
            if (model.animation.IsPlaying("jump down")) {
                // At 0.75 through the clip this returns 0.5; while the landing "down" clip plays
                // it reports 1, otherwise 0.
                return model.animation["jump down"].normalizedTime * 2 - 1;
            } else if (model.animation.IsPlaying("down")) {
                return 1;
            } else {
                return 0;
            }
        }
    }

    Vector3 _jump_start_point;
    Vector3 _jump_end_point;

    // Use this for initialization
    void Start () {
        // With the default play mode, Play stops other clips on the same layer, so putting the
        // jumps on layer 1 keeps base-layer clips running.
        model.SetAnimationLayer("jump up", 1);
        model.SetAnimationLayer("jump down", 1);
        state = StateEnum.waiting;
    }

    public void jump_up (Vector3 to) {
        _jump_start_point = transform.position;
        _jump_end_point = to;
        model.PlayAnimation("jump up");
        state = StateEnum.jumping_up;
    }

    public void jump_down (Vector3 to) {
        _jump_start_point = transform.position;
        _jump_end_point = to;
        model.PlayAnimation("jump down");
        state = StateEnum.jumping_down;
    }
	
	// Update is called once per frame
	void Update () {
        switch (state) {
            case StateEnum.jumping_up: {
                //since it's on the additive layer and we don't keep resetting it, it's now between -1 and 1
                if (model.animation.IsPlaying("jump up")) {
                    // Vector3.Lerp clamps t to the range 0 to 1, so the negative values in the
                    // first half of the clip hold the kid at the start point, and the move happens
                    // over the second half.
                    float progress = model.animation["jump up"].normalizedTime * 2 - 1;
                    transform.position = Vector3.Lerp(_jump_start_point, _jump_end_point, progress);
                } else {
                    transform.position = _jump_end_point;
                    // Faces the kid toward the current log's end node; state up then waits for
                    // this turn to finish before becoming ready.
                    lookat_ignore_y(maingame.log[maingame.current_log].end_node.position);
                    state = StateEnum.up;
                }
                break;
            }
            case StateEnum.jumping_down: {
                if (model.animation.IsPlaying("jump down")) {
                    float progress = model.animation["jump down"].normalizedTime * 2 - 1;
                    transform.position = Vector3.Lerp(_jump_start_point, _jump_end_point, progress);
                } else {
                    transform.position = _jump_end_point;
                    // Turning toward the nearest log point sets up the down state, which jumps
                    // back to that same point once the turn ends.
                    lookat_ignore_y(maingame.nearest_log_point());
                    state = StateEnum.down;
                }
                break;
            }
            case StateEnum.down: {
                // Jumps happen only in the forest phase, so after the last log the kid stays down.
                if (maingame.state == fall_maingame_behavior.StateEnum.forest) {
                    if (rotating) {
                        update_rotation();
                    } else {
                        jump_up(maingame.nearest_log_point());
                    }
                }

                break;
            }
            case StateEnum.up: {
                if (rotating) {
                    update_rotation();
                } else {
                    state = StateEnum.ready;
                }

                break;
            }
            default: {
                break;
            }
        }
    }
}
