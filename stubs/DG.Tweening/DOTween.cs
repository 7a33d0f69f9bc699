// Stand-in for DOTween (DG.Tweening): tweens and sequences run for real over EngineLoop.onUpdate frames in game time.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core {
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening {
    public delegate void TweenCallback();

    /// <summary>
    /// A tween or sequence. Made tweens play by themselves from the next frame; one put into a
    /// sequence is played by the sequence. Time goes by Time.deltaTime (unscaled with SetUpdate(true)).
    /// </summary>
    public abstract class Tween {
        public TweenCallback onComplete;

        internal int loops = 1;
        internal bool isIndependentUpdate;
        internal bool active = true;
        internal bool isComplete;
        internal bool started;
        internal bool isSequenced;
        private float _fullPosition;
        private int _completedLoops;

        /// <summary>One loop's length.</summary>
        internal abstract float LoopDuration { get; }

        /// <summary>Puts the tween at pos (0..LoopDuration) of its current loop.</summary>
        internal abstract void ApplyLoop(float pos);

        /// <summary>Back to the start values (a sequence restarting its loop rewinds what it holds).</summary>
        internal abstract void Rewind();

        internal virtual void ResetLoop() {
        }

        internal float FullDuration {
            get { return LoopDuration * Math.Max(1, loops); }
        }

        /// <summary>A top-level frame: the time moves on by dt.</summary>
        internal void Advance(float dt) {
            GotoFull(_fullPosition + dt);
        }

        /// <summary>Moves to t seconds from the start (all loops), calling back at the end.</summary>
        internal void GotoFull(float t) {
            if (!active || isComplete) {
                return;
            }
            started = true;
            float d = LoopDuration;
            bool reachedEnd = false;
            int loopIndex;
            float pos;
            if (d <= 0) {
                reachedEnd = true;
                loopIndex = loops < 0 ? 0 : loops - 1;
                pos = 0;
            } else {
                if (loops > 0 && t >= d * loops) {
                    t = d * loops;
                    reachedEnd = true;
                }
                loopIndex = (int)(t / d);
                pos = t - loopIndex * d;
                if (reachedEnd) {
                    loopIndex = loops - 1;
                    pos = d;
                }
            }
            _fullPosition = t;
            while (_completedLoops < loopIndex) {
                ApplyLoop(d);
                if (!active) {
                    return;
                }
                _completedLoops++;
                ResetLoop();
            }
            ApplyLoop(pos);
            if (!active) {
                return;
            }
            if (reachedEnd) {
                isComplete = true;
                onComplete?.Invoke();
                if (!isSequenced) {
                    Kill(false);
                }
            }
        }

        /// <summary>Back to the very start (nested tweens when their sequence loops).</summary>
        internal void ResetNested() {
            isComplete = false;
            started = false;
            _fullPosition = 0;
            _completedLoops = 0;
            ResetLoop();
        }

        public bool IsActive() {
            return active;
        }

        /// <summary>Stops the tween for good; with complete it first jumps to its end (not for endless loops).</summary>
        public void Kill(bool complete) {
            if (complete && loops >= 0) {
                GotoFull(FullDuration);
            }
            if (!active) {
                return;
            }
            active = false;
            KillNested();
        }

        internal virtual void KillNested() {
        }
    }

    /// <summary>A tween of one value from its value at start (read by the getter) to an end value.</summary>
    public abstract class Tweener : Tween {
    }

    internal sealed class TweenerCore<T> : Tweener {
        private readonly DOGetter<T> _getter;
        private readonly DOSetter<T> _setter;
        private readonly Func<T, T, float, T> _lerp;
        private readonly T _endValue;
        private readonly float _duration;
        private T _startValue;
        private bool _hasStart;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp) {
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _duration = duration;
            _lerp = lerp;
        }

        internal override float LoopDuration {
            get { return _duration; }
        }

        internal override void ApplyLoop(float pos) {
            if (!_hasStart) {
                _hasStart = true;
                _startValue = _getter();
            }
            float p = _duration > 0 ? Math.Min(1, pos / _duration) : 1;
            // DOTween's default ease, OutQuad.
            _setter(_lerp(_startValue, _endValue, 1 - (1 - p) * (1 - p)));
        }

        internal override void Rewind() {
            if (_hasStart && started) {
                _setter(_startValue);
            }
        }
    }

    /// <summary>
    /// Tweens, intervals and callbacks appended on a time line, played as one tween (loops restart
    /// from the start values).
    /// </summary>
    public sealed class Sequence : Tween {
        private class Item {
            public float start;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        private readonly List<Item> _items = new List<Item>();
        private float _duration;

        internal Sequence() {
        }

        internal override float LoopDuration {
            get { return _duration; }
        }

        public Sequence Append(Tween t) {
            if (t == null || !t.active || t.isSequenced || t == this) {
                Debug.LogWarning("DOTween: a tween that is killed, null or already in a sequence cannot be added to a sequence");
                return this;
            }
            t.isSequenced = true;
            if (t.loops < 0) {
                t.loops = 1;
            }
            TweenManager.Remove(t);
            _items.Add(new Item { start = _duration, tween = t });
            _duration += t.FullDuration;
            return this;
        }

        public Sequence AppendInterval(float interval) {
            _duration += Math.Max(0, interval);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback) {
            if (callback != null) {
                _items.Add(new Item { start = _duration, callback = callback });
            }
            return this;
        }

        internal override void ApplyLoop(float pos) {
            foreach (Item item in _items.ToArray()) {
                if (!active) {
                    return;
                }
                if (item.callback != null) {
                    if (!item.fired && item.start <= pos) {
                        item.fired = true;
                        item.callback();
                    }
                } else if (pos >= item.start && item.tween.active && !item.tween.isComplete) {
                    item.tween.GotoFull(Math.Min(pos - item.start, item.tween.FullDuration));
                }
            }
        }

        internal override void ResetLoop() {
            for (int i = _items.Count - 1; i >= 0; i--) {
                Item item = _items[i];
                item.fired = false;
                if (item.tween != null) {
                    item.tween.Rewind();
                    item.tween.ResetNested();
                }
            }
        }

        internal override void Rewind() {
            for (int i = _items.Count - 1; i >= 0; i--) {
                _items[i].tween?.Rewind();
            }
        }

        internal override void KillNested() {
            foreach (Item item in _items) {
                if (item.tween != null && item.tween.active) {
                    item.tween.active = false;
                    item.tween.KillNested();
                }
            }
        }
    }

    /// <summary>Makes sequences and tweens.</summary>
    public static class DOTween {
        public static Sequence Sequence() {
            return TweenManager.Add(new Sequence());
        }

        /// <summary>
        /// Only float and Vector2 overloads of To exist here, unlike DOTween, which also tweens
        /// other value types such as Vector3 and Color; this stub has no SetEase either, so every
        /// tween made here keeps the fixed ease that ApplyLoop applies.
        /// </summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) {
            return TweenManager.Add(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) {
            return TweenManager.Add(new TweenerCore<Vector2>(getter, setter, endValue, duration, (a, b, t) => new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t)));
        }
    }

    /// <summary>Chained settings (they return the tween itself).</summary>
    public static class TweenSettingsExtensions {
        /// <summary>loops -1 = forever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween {
            if (!t.isSequenced) {
                t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
            }
            return t;
        }

        /// <summary>isIndependentUpdate: time goes by unscaled time.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween {
            t.onComplete = action;
            return t;
        }
    }

    /// <summary>Plays the top-level tweens once a frame from EngineLoop.onUpdate.</summary>
    internal static class TweenManager {
        private static readonly List<Tween> _active = new List<Tween>();
        private static readonly List<Tween> _pending = new List<Tween>();
        /// <summary>
        /// Tweens are driven by EngineLoop.onUpdate once the first tween is added, whereas DOTween
        /// runs its tweens from a component on a GameObject that it creates for that purpose.
        /// </summary>
        private static readonly Action TickAction = Tick;
        private static bool _subscribed;

        internal static T Add<T>(T t) where T : Tween {
            _pending.Add(t);
            if (!_subscribed) {
                _subscribed = true;
                EngineLoop.onUpdate += TickAction;
            }
            return t;
        }

        internal static void Remove(Tween t) {
            _pending.Remove(t);
            _active.Remove(t);
        }

        private static void Tick() {
            foreach (Tween t in _active.ToArray()) {
                if (!t.active || t.isSequenced) {
                    continue;
                }
                try {
                    t.Advance(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                } catch (Exception e) {
                    Debug.LogException(e);
                }
            }
            _active.RemoveAll(t => !t.active || t.isSequenced);
            foreach (Tween t in _pending) {
                if (t.active && !t.isSequenced) {
                    _active.Add(t);
                }
            }
            _pending.Clear();
        }
    }
}
