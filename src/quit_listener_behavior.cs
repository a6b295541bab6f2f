/*
 * Keeps one instance across scene loads and destroys later copies; it quits on Escape, and in the
 * editor, where Quit is ignored, it also logs.
 */
using UnityEngine;

public class quit_listener_behavior : MonoBehaviour {
    void Start() {
        if (instance) {
            Destroy(gameObject);
        } else {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
    
    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (Application.isEditor) {
                Debug.Log ("quit called");
            }
            Application.Quit();
        }
    }

    static quit_listener_behavior instance;
}
