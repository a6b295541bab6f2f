/*
 * Shared base for the scene controllers: Start clears the debug label and shows it only when debug
 * is set, then activates the fadeOut overlay that subclasses fade and finish with LoadNextScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public abstract class MaingameAbstractBehavior : MonoBehaviour {
    public Camera mainCamera;

    public CanvasGroup fadeOut;

    public Text debugLabel;

    public bool debug;

    public string nextScene;

    // Use this for initialization
    protected virtual void Start () {
        if (debugLabel) {
            debugLabel.text = "";
            debugLabel.gameObject.SetActive (debug);
        }

        fadeOut.gameObject.SetActive(true);
    }

    protected void LoadNextScene () {
        SceneManager.LoadScene(nextScene);
    }
}
