// Stand-in for TrashMan (prime31's object pool component, global namespace): only its scene-wide instance.
using UnityEngine;

/// <summary>
/// The pool component the TrashManObject prefab carries. The last one awoken is
/// <see cref="instance"/> until it is destroyed; it pools nothing.
/// </summary>
public class TrashMan : MonoBehaviour {
    public static TrashMan instance;

    private void Awake() {
        instance = this;
    }

    private void OnDestroy() {
        if (ReferenceEquals(instance, this)) {
            instance = null;
        }
    }
}
