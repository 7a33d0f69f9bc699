// Stand-in for the Unity engine (UnityEngine): immediate GUI, 2D physics settings and renderer components.
using System.Collections.Generic;

namespace UnityEngine {
    public enum TextAnchor {
        UpperLeft = 0
    }

    public class GUIStyleState {
        public Color textColor { get; set; }
    }

    public class GUIStyle {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    /// <summary>Immediate-mode GUI: nothing is drawn; the labels of the last OnGUI pass are kept.</summary>
    public static class GUI {
        internal static readonly List<string> labels = new List<string>();

        /// <summary>The texts of the labels drawn in the last frame.</summary>
        public static IReadOnlyList<string> lastLabels {
            get { return labels; }
        }

        public static void Label(Rect position, string text, GUIStyle style) {
            labels.Add(text);
        }
    }

    /// <summary>2D physics settings (no physics runs, so nothing is kept).</summary>
    public static class Physics2D {
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
        }
    }

    /// <summary>A polygon collider: it keeps its paths (no physics runs).</summary>
    public class PolygonCollider2D : Behaviour {
        private readonly List<Vector2[]> paths = new List<Vector2[]>();

        public int pathCount {
            get { return paths.Count; }
            set {
                while (paths.Count < value) {
                    paths.Add(new Vector2[0]);
                }
                if (paths.Count > value) {
                    paths.RemoveRange(value, paths.Count - value);
                }
            }
        }

        public void SetPath(int index, Vector2[] points) {
            if (index >= paths.Count) {
                pathCount = index + 1;
            }
            paths[index] = (Vector2[])points.Clone();
        }

        public Vector2[] GetPath(int index) {
            return (Vector2[])paths[index].Clone();
        }
    }

    /// <summary>Base of renderer components: only the enabled flag.</summary>
    public class Renderer : Component {
        public bool enabled { get; set; } = true;
    }

    /// <summary>Draws a mesh (nothing is drawn): keeps its sorting layer.</summary>
    public class MeshRenderer : Renderer {
        public string sortingLayerName { get; set; } = "Default";
    }

    /// <summary>A trail behind a moving object (nothing is drawn).</summary>
    public class TrailRenderer : Renderer {
    }

    /// <summary>A particle effect (nothing is drawn).</summary>
    public class ParticleSystem : Component {
    }
}
