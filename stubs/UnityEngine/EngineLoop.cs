// Stand-in for the Unity engine (UnityEngine): the player loop (EngineLoop), the stand-in's own driver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    /// <summary>
    /// Runs what the Unity player does: scenes, frames (Start, Update, coroutines, LateUpdate,
    /// destruction), application events. Used by the host and the tests.
    /// </summary>
    public static class EngineLoop {
        /// <summary>Raised every frame after the MonoBehaviour Updates and coroutines, before LateUpdate.</summary>
        public static event Action onUpdate;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        private static readonly Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();
        private static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
        private static readonly List<int> pendingLoads = new List<int>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static readonly List<Component> batchAwake = new List<Component>();
        private static int batchDepth;
        private static int sceneHandles;
        private static bool creatingTemplate;
        private static bool paused;
        private static Scene activeScene;

        internal static readonly Scene DontDestroyOnLoadScene = new Scene(-1, -1);

        internal static Scene ActiveScene {
            get { return activeScene; }
        }

        /// <summary>Adds a scene; its build index is the order of registration.</summary>
        public static void RegisterScene(string name, Action build) {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>
        /// Adds prefab data: Resources.Load(path) gives a template GameObject and Instantiate runs
        /// build on each clone.
        /// </summary>
        public static void RegisterPrefab(string path, Action<GameObject> build) {
            prefabs[path] = build;
            templates.Remove(path);
        }

        /// <summary>Loads scene 0 at once.</summary>
        public static void Start() {
            if (scenes.Count == 0) {
                throw new InvalidOperationException("EngineLoop.Start: no scene registered");
            }
            LoadSceneNow(0);
        }

        /// <summary>
        /// Runs one frame of deltaTime seconds; none while the application is paused or has lost
        /// focus, as the player does not run in the background (runInBackground off, the default
        /// that the game keeps).
        /// </summary>
        public static void Step(float deltaTime) {
            if (paused || !Application.isFocused) {
                return;
            }
            // The given time goes into Time unchanged; Unity caps deltaTime at
            // Time.maximumDeltaTime each frame, which here only RunFor does before calling Step.
            Time.BeginFrame(deltaTime);

            foreach (MonoBehaviour mb in Behaviours()) {
                if (!mb.started && mb.awoken && mb.isActiveAndEnabled && !mb.destroyed) {
                    mb.started = true;
                    object r = Call(mb, "Start");
                    if (r is IEnumerator e) {
                        StartCoroutine(mb, e, "Start");
                    }
                }
            }
            // No FixedUpdate pass runs in this loop, unlike Unity, which calls FixedUpdate on its
            // fixed timestep before Update.
            CallStarted("Update");
            RunCoroutines();
            Action handlers = onUpdate;
            if (handlers != null) {
                foreach (Action h in handlers.GetInvocationList()) {
                    try {
                        h();
                    } catch (Exception e) {
                        Debug.LogException(e);
                    }
                }
            }
            CallStarted("LateUpdate");
            GUI.labels.Clear();
            // OnGUI runs once a frame here, while Unity calls it once for each GUI event, so at
            // least a layout and a repaint call a frame.
            CallStarted("OnGUI");
            ProcessDestroyQueue();
            if (pendingLoads.Count > 0) {
                var loads = new List<int>(pendingLoads);
                pendingLoads.Clear();
                foreach (int index in loads) {
                    LoadSceneNow(index);
                }
            }
        }

        /// <summary>Calls the method on every started, active and enabled MonoBehaviour.</summary>
        private static void CallStarted(string method) {
            foreach (MonoBehaviour mb in Behaviours()) {
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) {
                    Call(mb, method);
                }
            }
        }

        /// <summary>
        /// Runs frames paced in real time at about 60 a second for the given seconds; each frame's
        /// deltaTime is the real time since the previous one.
        /// </summary>
        public static void RunFor(float seconds) {
            const double frame = 1.0 / 60.0;
            var clock = Stopwatch.StartNew();
            double previous = -frame;
            for (int n = 1; ; n++) {
                double now = clock.Elapsed.TotalSeconds;
                Step((float)Math.Min(now - previous, Time.maximumDeltaTime));
                previous = now;
                double next = Math.Max(n * frame, clock.Elapsed.TotalSeconds);
                if (next > seconds - frame + 1e-6) {
                    break;
                }
                double sleep = next - clock.Elapsed.TotalSeconds;
                if (sleep > 0) {
                    Thread.Sleep(TimeSpan.FromSeconds(sleep));
                }
            }
        }

        /// <summary>Sends OnApplicationFocus(focus) to every live MonoBehaviour.</summary>
        public static void SetFocus(bool focus) {
            Application.isFocused = focus;
            Broadcast("OnApplicationFocus", focus);
        }

        /// <summary>Sends OnApplicationPause(pause) to every live MonoBehaviour.</summary>
        public static void SetPause(bool pause) {
            paused = pause;
            Broadcast("OnApplicationPause", pause);
        }

        /// <summary>Sends OnApplicationQuit to every live MonoBehaviour, then destroys every object.</summary>
        public static void Quit() {
            Broadcast("OnApplicationQuit", null);
            DestroyAll();
        }

        // ---- objects ----

        internal static void Register(GameObject go) {
            if (creatingTemplate) {
                go.isPrefabTemplate = true;
                return;
            }
            objects.Add(go);
        }

        /// <summary>Live (not destroyed) scene objects, a snapshot.</summary>
        internal static List<GameObject> LiveObjects() {
            return objects.FindAll(go => !go.destroyed);
        }

        private static List<MonoBehaviour> Behaviours() {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray()) {
                if (go.destroyed) {
                    continue;
                }
                foreach (Component c in go.components) {
                    if (c is MonoBehaviour mb) {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        internal static void ComponentAdded(Component c) {
            GameObject go = c.gameObject;
            if (go.isPrefabTemplate || !(c is MonoBehaviour)) {
                return;
            }
            if (batchDepth > 0) {
                batchAwake.Add(c);
                return;
            }
            if (go.activeInHierarchy) {
                Wake((MonoBehaviour)c);
            }
        }

        private static void BeginBatch() {
            batchDepth++;
        }

        private static void EndBatch() {
            if (--batchDepth > 0) {
                return;
            }
            var list = new List<Component>(batchAwake);
            batchAwake.Clear();
            foreach (Component c in list) {
                if (!c.destroyed && c.gameObject.activeInHierarchy) {
                    Wake((MonoBehaviour)c);
                }
            }
        }

        /// <summary>Awake (once), then OnEnable when enabled.</summary>
        private static void Wake(MonoBehaviour mb) {
            if (!mb.awoken) {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy && !mb.enableCalled) {
                mb.enableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool active) {
            if (go.isPrefabTemplate) {
                return;
            }
            foreach (Component c in go.components.ToArray()) {
                if (!(c is MonoBehaviour mb) || mb.destroyed) {
                    continue;
                }
                if (active) {
                    if (batchDepth > 0 && batchAwake.Contains(mb)) {
                        continue;
                    }
                    Wake(mb);
                } else {
                    StopCoroutines(mb, x => true);
                    if (mb.enableCalled) {
                        mb.enableCalled = false;
                        Call(mb, "OnDisable");
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) {
                if (child.gameObject.activeSelf) {
                    ActiveChanged(child.gameObject, active);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool enabled) {
            if (!(b is MonoBehaviour mb) || mb.gameObject == null || !mb.awoken || mb.destroyed) {
                return;
            }
            if (!mb.gameObject.activeInHierarchy) {
                return;
            }
            if (enabled && !mb.enableCalled) {
                mb.enableCalled = true;
                Call(mb, "OnEnable");
            } else if (!enabled && mb.enableCalled) {
                mb.enableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        /// <summary>Destroyed at the end of the frame.</summary>
        internal static void QueueDestroy(Object obj) {
            destroyQueue.Add(obj);
        }

        private static void ProcessDestroyQueue() {
            var due = new List<Object>(destroyQueue);
            destroyQueue.Clear();
            foreach (Object obj in due) {
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj) {
            if (obj.destroyed) {
                return;
            }
            if (obj is GameObject go) {
                DestroyGameObject(go);
            } else if (obj is Transform) {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            } else if (obj is Component c) {
                DestroyComponent(c);
                c.gameObject?.components.Remove(c);
            } else {
                obj.destroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject go) {
            foreach (Component c in go.components.ToArray()) {
                if (!(c is Transform)) {
                    DestroyComponent(c);
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) {
                DestroyGameObject(child.gameObject);
            }
            Transform parent = go.transform.parent;
            if (!ReferenceEquals(parent, null)) {
                parent.children.Remove(go.transform);
            }
            go.transform.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        private static void DestroyComponent(Component c) {
            if (c.destroyed) {
                return;
            }
            if (c is MonoBehaviour mb) {
                StopCoroutines(mb, x => true);
                if (mb.enableCalled) {
                    mb.enableCalled = false;
                    Call(mb, "OnDisable");
                }
                c.destroyed = true;
                if (mb.awoken) {
                    Call(mb, "OnDestroy");
                }
            }
            c.destroyed = true;
        }

        private static void DestroyAll() {
            foreach (GameObject go in objects.ToArray()) {
                if (!go.destroyed && ReferenceEquals(go.transform.parent, null)) {
                    DestroyGameObject(go);
                }
            }
            foreach (GameObject go in objects.ToArray()) {
                DestroyNow(go);
            }
            objects.Clear();
            coroutines.Clear();
        }

        /// <summary>Clones a GameObject: a prefab by running its build, else by re-adding its components.</summary>
        internal static GameObject CloneGameObject(GameObject original) {
            BeginBatch();
            try {
                return CloneInto(original, null);
            } finally {
                EndBatch();
            }
        }

        private static GameObject CloneInto(GameObject original, Transform parent) {
            var clone = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            if (!original.activeSelf) {
                clone.SetActive(false);
            }
            if (parent != null) {
                clone.transform.SetParent(parent, false);
            }
            // Only local position and scale carry over to the clone, while Unity's Instantiate
            // copies the whole object, rotation included.
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localScale = original.transform.localScale;
            if (original.prefabBuild != null) {
                clone.prefabBuild = original.prefabBuild;
                original.prefabBuild(clone);
                return clone;
            }
            foreach (Component c in original.components) {
                if (c is Transform || c.destroyed) {
                    continue;
                }
                // Only the component's type and enabled flag are copied, so the copy starts with
                // the values AddComponent gives; Unity's Instantiate also copies the serialized
                // field values.
                Component copy = clone.AddComponent(c.GetType());
                if (c is Behaviour b) {
                    ((Behaviour)copy).enabled = b.enabled;
                }
            }
            foreach (Transform child in original.transform.children) {
                CloneInto(child.gameObject, clone.transform);
            }
            return clone;
        }

        /// <summary>The template object of a registered prefab (not in any scene, never awoken).</summary>
        internal static GameObject PrefabTemplate(string path) {
            if (templates.TryGetValue(path, out GameObject t)) {
                return t;
            }
            if (!prefabs.TryGetValue(path, out Action<GameObject> build)) {
                return null;
            }
            bool was = creatingTemplate;
            creatingTemplate = true;
            try {
                string leaf = path.Substring(path.LastIndexOf('/') + 1);
                t = new GameObject(leaf);
                t.prefabBuild = build;
                build(t);
            } finally {
                creatingTemplate = was;
            }
            templates[path] = t;
            return t;
        }

        // ---- scenes ----

        internal static int SceneIndex(string name) {
            for (int i = 0; i < scenes.Count; i++) {
                if (scenes[i].Key == name) {
                    return i;
                }
            }
            return -1;
        }

        internal static string SceneName(int index) {
            return index >= 0 && index < scenes.Count ? scenes[index].Key : null;
        }

        internal static void RequestLoad(int index) {
            pendingLoads.Add(index);
        }

        private static void LoadSceneNow(int index) {
            Scene old = activeScene;
            if (old.IsValid()) {
                foreach (GameObject go in objects.ToArray()) {
                    if (!go.destroyed && go.scene.Equals(old) && ReferenceEquals(go.transform.parent, null)) {
                        DestroyGameObject(go);
                    }
                }
                SceneManager.RaiseUnloaded(old);
            }
            var scene = new Scene(index, ++sceneHandles);
            activeScene = scene;
            BeginBatch();
            try {
                scenes[index].Value();
            } catch (Exception e) {
                Debug.LogException(e);
            } finally {
                EndBatch();
            }
            SceneManager.RaiseLoaded(scene, LoadSceneMode.Single);
            SceneManager.RaiseActiveChanged(old, scene);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
            if (owner.destroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine, methodName);
            coroutines.Add(co);
            co.Run();
            if (co.done) {
                coroutines.Remove(co);
            }
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match) {
            foreach (Coroutine c in coroutines.ToArray()) {
                if (c.owner == (object)owner && match(c)) {
                    c.done = true;
                    coroutines.Remove(c);
                }
            }
        }

        private static void RunCoroutines() {
            foreach (Coroutine c in coroutines.ToArray()) {
                if (!c.Ready()) {
                    continue;
                }
                c.Run();
                if (c.done) {
                    coroutines.Remove(c);
                }
            }
        }

        // ---- messages ----

        private static void Broadcast(string method, object arg) {
            foreach (MonoBehaviour mb in Behaviours()) {
                if (mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) {
                    if (arg == null) {
                        Call(mb, method);
                    } else {
                        Call(mb, method, arg);
                    }
                }
            }
        }

        /// <summary>Finds an instance method by name and parameter count on the type or its bases, any access.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int paramCount) {
            var key = (type, name, paramCount);
            if (methods.TryGetValue(key, out MethodInfo cached)) {
                return cached;
            }
            MethodInfo found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType) {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition) {
                        found = m;
                        break;
                    }
                }
            }
            methods[key] = found;
            return found;
        }

        private static object Call(MonoBehaviour mb, string name, params object[] args) {
            MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null) {
                return null;
            }
            try {
                return m.Invoke(mb, args.Length == 0 ? null : args);
            } catch (TargetInvocationException e) {
                Debug.LogException(e.InnerException ?? e);
            } catch (Exception e) {
                Debug.LogException(e);
            }
            return null;
        }
    }
}
