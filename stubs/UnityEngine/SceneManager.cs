// Stand-in for the Unity engine (UnityEngine.SceneManagement): SceneManager, Scene, LoadSceneMode.
using System;
using UnityEngine.Events;

namespace UnityEngine.Events {
    /// <summary>A callback with two arguments (the type of SceneManager.sceneLoaded / activeSceneChanged).</summary>
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>A callback with one argument (the type of SceneManager.sceneUnloaded).</summary>
    public delegate void UnityAction<T0>(T0 arg0);
}

namespace UnityEngine.SceneManagement {
    public enum LoadSceneMode {
        Single = 0
    }

    /// <summary>A loaded scene: its build index (its handle tells loads apart).</summary>
    public struct Scene : IEquatable<Scene> {
        private readonly int _buildIndex;
        private readonly int _handle;

        internal Scene(int buildIndex, int handle) {
            _buildIndex = buildIndex;
            _handle = handle;
        }

        /// <summary>The build index; -1 for an invalid scene.</summary>
        public int buildIndex {
            get { return _handle == 0 ? -1 : _buildIndex; }
        }

        public bool IsValid() {
            return _handle != 0;
        }

        public bool Equals(Scene other) {
            return _handle == other._handle;
        }

        public override bool Equals(object obj) {
            return obj is Scene s && Equals(s);
        }

        public override int GetHashCode() {
            return _handle;
        }
    }

    /// <summary>
    /// Loads scenes registered with EngineLoop.RegisterScene. LoadScene is carried out at the end of
    /// the current frame.
    /// </summary>
    public static class SceneManager {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static void LoadScene(string sceneName) {
            int index = EngineLoop.SceneIndex(sceneName);
            if (index < 0) {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            LoadScene(index);
        }

        /// <summary>The active scene is replaced (single mode).</summary>
        public static void LoadScene(int sceneBuildIndex) {
            if (EngineLoop.SceneName(sceneBuildIndex) == null) {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            EngineLoop.RequestLoad(sceneBuildIndex);
        }

        internal static void RaiseLoaded(Scene scene, LoadSceneMode mode) {
            Raise(sceneLoaded, h => h(scene, mode));
        }

        internal static void RaiseUnloaded(Scene scene) {
            Raise(sceneUnloaded, h => h(scene));
        }

        internal static void RaiseActiveChanged(Scene previous, Scene scene) {
            Raise(activeSceneChanged, h => h(previous, scene));
        }

        private static void Raise<T>(T handlers, Action<T> invoke) where T : Delegate {
            if (handlers == null) {
                return;
            }
            foreach (Delegate d in handlers.GetInvocationList()) {
                try {
                    invoke((T)d);
                } catch (Exception e) {
                    Debug.LogException(e);
                }
            }
        }
    }
}
