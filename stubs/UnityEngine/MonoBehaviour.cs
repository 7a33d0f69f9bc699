// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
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
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value) {
            MethodInfo m = EngineLoop.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
            return EngineLoop.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(Coroutine routine) {
            EngineLoop.StopCoroutines(this, c => c == routine);
        }

        public void StopCoroutine(IEnumerator routine) {
            EngineLoop.StopCoroutines(this, c => c.root == routine);
        }

        public void StopCoroutine(string methodName) {
            EngineLoop.StopCoroutines(this, c => c.methodName == methodName);
        }

        public void StopAllCoroutines() {
            EngineLoop.StopCoroutines(this, c => true);
        }

        /// <summary>Calls the named method after time seconds of game time.</summary>
        public void Invoke(string methodName, float time) {
            EngineLoop.StartCoroutine(this, InvokeLater(methodName, time), "Invoke:");
        }

        public void CancelInvoke() {
            EngineLoop.StopCoroutines(this, c => c.methodName == "Invoke:");
        }

        private IEnumerator InvokeLater(string methodName, float time) {
            yield return new WaitForSeconds(time);
            MethodInfo m = EngineLoop.FindMethod(GetType(), methodName, 0);
            m?.Invoke(this, null);
        }

        public static void print(object message) {
            Debug.Log(message);
        }
    }

    /// <summary>Base of what a coroutine may yield.</summary>
    public class YieldInstruction {
    }

    /// <summary>Resumes the coroutine after the given seconds of game time.</summary>
    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    /// <summary>Resumes the coroutine after the given seconds of real time.</summary>
    public sealed class WaitForSecondsRealtime : YieldInstruction {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time) {
            seconds = time;
        }
    }

    /// <summary>Resumes the coroutine at the end of the current frame.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction {
    }

    /// <summary>
    /// A running coroutine: a stack of enumerators (nested IEnumerators run inside it) and what it
    /// waits for.
    /// </summary>
    public sealed class Coroutine : YieldInstruction {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal bool running;
        internal float resumeAtTime = float.NegativeInfinity;
        internal float resumeAtRealtime = float.NegativeInfinity;
        internal bool atEndOfFrame;
        internal Coroutine waitFor;
        internal AsyncOperation waitOp;
        internal int resumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string methodName) {
            this.owner = owner;
            this.root = root;
            this.methodName = methodName;
            stack.Push(root);
        }

        internal bool Ready(bool endOfFrame) {
            if (done) {
                return false;
            }
            if (atEndOfFrame) {
                return endOfFrame;
            }
            if (endOfFrame || Time.frameCount < resumeFrame) {
                return false;
            }
            if (waitFor != null && !waitFor.done) {
                return false;
            }
            if (waitOp != null && !waitOp.isDone) {
                return false;
            }
            return Time.time >= resumeAtTime && Time.realtimeSinceStartup >= resumeAtRealtime;
        }

        /// <summary>Runs the coroutine until its next yield that waits.</summary>
        internal void Run() {
            atEndOfFrame = false;
            waitFor = null;
            waitOp = null;
            resumeAtTime = float.NegativeInfinity;
            resumeAtRealtime = float.NegativeInfinity;
            running = true;
            try {
                while (!done && stack.Count > 0) {
                    IEnumerator top = stack.Peek();
                    bool more;
                    try {
                        more = top.MoveNext();
                    } catch (Exception e) {
                        Debug.LogException(e);
                        done = true;
                        break;
                    }
                    if (done) {
                        break;
                    }
                    if (!more) {
                        stack.Pop();
                        continue;
                    }
                    object y = top.Current;
                    if (y is IEnumerator nested) {
                        stack.Push(nested);
                        continue;
                    }
                    resumeFrame = Time.frameCount + 1;
                    if (y is WaitForSeconds w) {
                        resumeAtTime = Time.time + w.seconds;
                    } else if (y is WaitForSecondsRealtime wr) {
                        resumeAtRealtime = Time.realtimeSinceStartup + wr.seconds;
                    } else if (y is WaitForEndOfFrame) {
                        atEndOfFrame = true;
                    } else if (y is Coroutine c) {
                        waitFor = c;
                        resumeFrame = Time.frameCount;
                    } else if (y is AsyncOperation op) {
                        waitOp = op;
                    }
                    return;
                }
                done = true;
            } finally {
                running = false;
            }
        }
    }

    /// <summary>An asynchronous engine operation; the stand-in's are done at once.</summary>
    public class AsyncOperation : YieldInstruction {
        public bool isDone { get; internal set; } = true;
        public float progress {
            get { return isDone ? 1f : 0f; }
        }
        public bool allowSceneActivation { get; set; } = true;
    }
}
