// Stand-in for the Unity engine (UnityEngine.SceneManagement): SceneManager, Scene, LoadSceneMode.
using System;
using UnityEngine.Events;

namespace UnityEngine.Events {
    /// <summary>A callback with two arguments (the type of SceneManager.sceneLoaded / activeSceneChanged).</summary>
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>A callback with one argument (the type of SceneManager.sceneUnloaded).</summary>
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A callback without arguments.</summary>
    public delegate void UnityAction();
}

namespace UnityEngine.SceneManagement {
    public enum LoadSceneMode {
        Single = 0,
        Additive = 1
    }

    /// <summary>A loaded scene: its name and build index.</summary>
    public struct Scene : IEquatable<Scene> {
        private readonly string _name;
        private readonly int _buildIndex;
        private readonly int _handle;

        internal Scene(string name, int buildIndex, int handle) {
            _name = name;
            _buildIndex = buildIndex;
            _handle = handle;
        }

        public string name {
            get { return _name; }
        }

        /// <summary>The build index; -1 for an invalid scene.</summary>
        public int buildIndex {
            get { return _handle == 0 ? -1 : _buildIndex; }
        }

        public int handle {
            get { return _handle; }
        }

        public bool isLoaded {
            get { return _handle != 0 && (_handle == -1 || SceneManager.GetActiveScene()._handle == _handle); }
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

        public static bool operator ==(Scene a, Scene b) {
            return a._handle == b._handle;
        }

        public static bool operator !=(Scene a, Scene b) {
            return a._handle != b._handle;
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

        public static int sceneCount {
            get { return GetActiveScene().IsValid() ? 1 : 0; }
        }

        public static int sceneCountInBuildSettings {
            get { return EngineLoop.SceneCount; }
        }

        public static Scene GetActiveScene() {
            return EngineLoop.ActiveScene;
        }

        public static void LoadScene(string sceneName) {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode) {
            int index = EngineLoop.SceneIndex(sceneName);
            if (index < 0) {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            LoadScene(index, mode);
        }

        public static void LoadScene(int sceneBuildIndex) {
            LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        }

        /// <summary>Only single mode is supported: the active scene is replaced.</summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) {
            if (EngineLoop.SceneName(sceneBuildIndex) == null) {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            EngineLoop.RequestLoad(sceneBuildIndex);
        }

        public static Scene GetSceneByBuildIndex(int buildIndex) {
            Scene active = GetActiveScene();
            return active.buildIndex == buildIndex ? active : default(Scene);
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

        internal static void ClearEvents() {
            sceneLoaded = null;
            sceneUnloaded = null;
            activeSceneChanged = null;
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
