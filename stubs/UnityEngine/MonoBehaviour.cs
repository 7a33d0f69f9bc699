// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, coroutines and AsyncOperation.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// A script component. The engine calls its Awake, OnEnable, Start, Update, LateUpdate, OnDisable,
    /// OnDestroy and OnApplication* methods, found by name whatever their access.
    /// </summary>
    public class MonoBehaviour : Behaviour {
        internal bool awoken;
        internal bool started;
        /// <summary>OnEnable has been called and OnDisable not yet.</summary>
        internal bool enableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) {
            if (routine == null) {
                throw new ArgumentNullException(nameof(routine));
            }
            return EngineLoop.StartCoroutine(this, routine, null);
        }

        /// <summary>Starts the coroutine method of this name (a method returning IEnumerator).</summary>
        public Coroutine StartCoroutine(string methodName) {
            MethodInfo m = EngineLoop.FindMethod(GetType(), methodName, 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return EngineLoop.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName) {
            EngineLoop.StopCoroutines(this, c => c.methodName == methodName);
        }

        public void StopAllCoroutines() {
            EngineLoop.StopCoroutines(this, c => true);
        }
    }

    /// <summary>A running coroutine: whatever it yields, it resumes in the next frame.</summary>
    public sealed class Coroutine {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        private readonly IEnumerator _routine;
        internal bool done;
        private int _resumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
            this.owner = owner;
            this.methodName = methodName;
            _routine = routine;
        }

        internal bool Ready() {
            return !done && Time.frameCount >= _resumeFrame;
        }

        /// <summary>Runs the coroutine until its next yield.</summary>
        internal void Run() {
            try {
                if (!done && _routine.MoveNext()) {
                    _resumeFrame = Time.frameCount + 1;
                    return;
                }
            } catch (Exception e) {
                Debug.LogException(e);
            }
            done = true;
        }
    }

    /// <summary>An asynchronous engine operation; the stand-in's are done at once.</summary>
    public class AsyncOperation {
        public bool isDone {
            get { return true; }
        }
    }
}
