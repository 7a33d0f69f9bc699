/*
 * Loads the scene named "Loading" as soon as it starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartController : MonoBehaviour {
    void Awake() {

    }

    void Start() {
        SceneManager.LoadScene("Loading");
    }

    void OnDestroy() {

    }
}
