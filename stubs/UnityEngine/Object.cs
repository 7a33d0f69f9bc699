// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Transform, Behaviour.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    /// <summary>
    /// Base of engine objects. A destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object {
        private string _name;
        internal bool destroyed;

        public virtual string name {
            get { return _name; }
            set { _name = value; }
        }

        public override string ToString() {
            return string.Format("{0} ({1})", name, GetType().FullName);
        }

        private static bool IsNull(Object o) {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b) {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public override bool Equals(object other) {
            return other is Object o ? this == o : (other == null && IsNull(this));
        }

        public override int GetHashCode() {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>Destroys the object at the end of the frame (or after t seconds of game time).</summary>
        public static void Destroy(Object obj) {
            if (IsNull(obj)) {
                return;
            }
            EngineLoop.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj) {
            if (IsNull(obj)) {
                return;
            }
            EngineLoop.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) {
                return;
            }
            go.transform.root.gameObject.SetScene(EngineLoop.DontDestroyOnLoadScene);
        }

        /// <summary>
        /// Clones a GameObject (or the GameObject of a component and returns the clone's component of
        /// the same type). A registered prefab is cloned by running its build on the new object.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object {
            if (IsNull(original)) {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is GameObject go) {
                return (T)(Object)EngineLoop.CloneGameObject(go);
            }
            if (original is Component comp) {
                GameObject clone = EngineLoop.CloneGameObject(comp.gameObject);
                int index = comp.gameObject.components.FindAll(c => c.GetType() == comp.GetType()).IndexOf(comp);
                List<Component> same = clone.components.FindAll(c => c.GetType() == comp.GetType());
                return (T)(Object)(index >= 0 && index < same.Count ? same[index] : clone.GetComponent(comp.GetType()));
            }
            Object copy = (Object)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return (T)copy;
        }
    }

    /// <summary>
    /// An object in a scene: a name, an active flag, a Transform and components.
    /// </summary>
    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        private bool _activeSelf = true;
        internal Scene scene;
        internal Action<GameObject> prefabBuild;
        internal bool isPrefabTemplate;

        public GameObject(string name) {
            this.name = name;
            scene = EngineLoop.ActiveScene;
            var t = new Transform();
            t.gameObject = this;
            components.Add(t);
            EngineLoop.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name) {
            foreach (Type type in components) {
                AddComponent(type);
            }
        }

        public Transform transform {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy {
            get {
                if (destroyed || !_activeSelf) {
                    return false;
                }
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        internal void SetScene(Scene s) {
            scene = s;
            foreach (Transform child in transform.children) {
                child.gameObject.SetScene(s);
            }
        }

        public void SetActive(bool value) {
            if (_activeSelf == value || destroyed) {
                return;
            }
            bool was = activeInHierarchy;
            _activeSelf = value;
            bool now = activeInHierarchy;
            if (was != now) {
                EngineLoop.ActiveChanged(this, now);
            }
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType) {
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract) {
                throw new ArgumentException("AddComponent: not a component type: " + componentType);
            }
            if (componentType == typeof(Transform)) {
                return transform;
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            EngineLoop.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type) {
            foreach (Component c in components) {
                if (!c.destroyed && type.IsInstanceOfType(c)) {
                    return c;
                }
            }
            return null;
        }

        /// <summary>Finds a live, active object by name (or a path "a/b" below a root).</summary>
        public static GameObject Find(string name) {
            if (string.IsNullOrEmpty(name)) {
                return null;
            }
            if (name.Contains("/")) {
                string[] parts = name.TrimStart('/').Split('/');
                foreach (GameObject root in EngineLoop.LiveObjects()) {
                    if (root.transform.parent != null || root.name != parts[0] || !root.activeInHierarchy) {
                        continue;
                    }
                    Transform t = root.transform;
                    for (int i = 1; i < parts.Length && t != null; i++) {
                        t = t.Find(parts[i]);
                    }
                    if (t != null && t.gameObject.activeInHierarchy) {
                        return t.gameObject;
                    }
                }
                return null;
            }
            foreach (GameObject go in EngineLoop.LiveObjects()) {
                if (go.name == name && go.activeInHierarchy && !go.isPrefabTemplate) {
                    return go;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Base of everything attached to a GameObject.
    /// </summary>
    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return gameObject?.transform; }
        }

        public override string name {
            get { return gameObject?.name; }
            set {
                if (gameObject != null) {
                    gameObject.name = value;
                }
            }
        }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Position, scale and hierarchy. Points are transformed by position and scale (no rotation).
    /// </summary>
    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>
        /// In this stub the parent can only be read and is changed through SetParent, whereas
        /// Unity's Transform.parent also has a setter.
        /// </summary>
        public Transform parent {
            get { return _parent; }
        }

        public Transform root {
            get { return _parent == null ? this : _parent.root; }
        }

        /// <summary>
        /// Only direct children whose name matches exactly are found, so a path such as "a/b" gives
        /// null here, whereas Unity's Transform.Find follows a name containing '/' down the
        /// hierarchy like a path.
        /// </summary>
        public Transform Find(string n) {
            foreach (Transform c in children) {
                if (c.name == n) {
                    return c;
                }
            }
            return null;
        }

        /// <summary>Re-parents; with worldPositionStays the world position is kept.</summary>
        public void SetParent(Transform p, bool worldPositionStays) {
            if (ReferenceEquals(p, _parent)) {
                return;
            }
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 world = position;
            _parent?.children.Remove(this);
            _parent = p;
            if (p != null) {
                p.children.Add(this);
                gameObject.SetScene(p.gameObject.scene);
            }
            if (worldPositionStays) {
                position = world;
            }
            bool nowActive = gameObject.activeInHierarchy;
            if (wasActive != nowActive) {
                EngineLoop.ActiveChanged(gameObject, nowActive);
            }
        }

        public Vector3 position {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 p) {
            Vector3 local = Vector3.Scale(localScale, p) + localPosition;
            return _parent == null ? local : _parent.TransformPoint(local);
        }

        public Vector3 TransformPoint(float x, float y, float z) {
            return TransformPoint(new Vector3(x, y, z));
        }

        public Vector3 InverseTransformPoint(Vector3 p) {
            Vector3 inParent = _parent == null ? p : _parent.InverseTransformPoint(p);
            Vector3 d = inParent - localPosition;
            return new Vector3(Div(d.x, localScale.x), Div(d.y, localScale.y), Div(d.z, localScale.z));
        }

        private static float Div(float a, float b) {
            return b == 0 ? 0 : a / b;
        }
    }

    /// <summary>
    /// A component that can be enabled and disabled.
    /// </summary>
    public class Behaviour : Component {
        private bool _enabled = true;

        public bool enabled {
            get { return _enabled; }
            set {
                if (_enabled == value) {
                    return;
                }
                _enabled = value;
                EngineLoop.EnabledChanged(this, value);
            }
        }

        public bool isActiveAndEnabled {
            get { return _enabled && gameObject != null && gameObject.activeInHierarchy; }
        }
    }
}
