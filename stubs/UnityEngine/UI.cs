// Stand-in for the Unity UI package (UnityEngine.UI): the namespace only, which src/ imports without using a type of it.
namespace UnityEngine.UI {
    /// <summary>Makes the namespace exist so that `using UnityEngine.UI;` compiles.</summary>
    internal static class NamespaceMarker {
    }
}
