/*
 * Title-screen controller. After the base Start it hides the cursor; Update then fades the overlay
 * out, waits for Space or joystick button 0, fades the overlay back in and loads nextScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class init_maingame_behavior : MaingameAbstractBehavior {
    public enum StateEnum { starting, main, ending }
    /// <summary>
    /// Starts at starting, the first enum member, so the fade-in runs without any setup.
    /// </summary>
    StateEnum state;

    // Start is called before the first frame update
    protected override void Start () {
        base.Start();
        Cursor.visible = false;
    }
    
    // Update is called once per frame
    void Update () {
        switch (state) {
            case StateEnum.starting: {
                fadeOut.alpha -= Time.deltaTime;
                if (fadeOut.alpha <= 0f) {
                    state = StateEnum.main;
                }
                break;
            }
            case StateEnum.main: {
                // GetKeyDown is true only on the frame the key goes down.
                if (Input.GetKeyDown (KeyCode.Space) || Input.GetKeyDown (KeyCode.JoystickButton0)) {
                    state = StateEnum.ending;
                }
                break;
            }
            case StateEnum.ending: {
                fadeOut.alpha += Time.deltaTime;
                if (fadeOut.alpha >= 1f) {
                    LoadNextScene();
                }
                break;
            }
        }
    }
}
