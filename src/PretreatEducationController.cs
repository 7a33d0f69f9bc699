/*
 * When destroyed, calls EducationNode's OnDestroy if an instance exists.
 */
using UnityEngine;

public class PretreatEducationController : MonoBehaviour {

    void OnDestroy() {
        if (EducationUI.EducationNode.Instance != null) {
            EducationUI.EducationNode.Instance.OnDestroy();
        }
    }
}
