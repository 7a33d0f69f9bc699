/*
 * A MonoBehaviour whose Awake, Start and OnDestroy bodies are empty.
 */
using UnityEngine;

public class TransitionController : MonoBehaviour {
    private void OnDestroy() {
        
    }

    private void Awake() {
        
    }

    void Start() {
        
    }
}
