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
    public delegate void TweenCallback<in T>(T value);

    public enum LoopType {
        Restart,
        Yoyo,
        Incremental
    }

    public enum Ease {
        Unset,
        Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint,
        InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash
    }

    /// <summary>
    /// A tween or sequence. Made tweens play by themselves from the next frame; one put into a
    /// sequence is played by the sequence. Time goes by Time.deltaTime (unscaled with SetUpdate(true)).
    /// </summary>
    public abstract class Tween {
        public object target;
        public object id;
        public float timeScale = 1;
        public TweenCallback onPlay;
        public TweenCallback onUpdate;
        public TweenCallback onStepComplete;
        public TweenCallback onComplete;
        public TweenCallback onKill;
        internal TweenCallback onStart;

        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = DOTween.defaultEaseType;
        internal bool autoKill = DOTween.defaultAutoKill;
        internal bool isIndependentUpdate;
        internal bool active = true;
        internal bool playing = true;
        internal bool isComplete;
        internal bool started;
        internal bool isSequenced;
        private float _elapsedDelay;
        private bool _delayComplete;
        private float _fullPosition;
        private float _loopPosition;
        private int _completedLoops;

        /// <summary>One loop's length.</summary>
        internal abstract float LoopDuration { get; }

        /// <summary>Puts the tween at pos (0..LoopDuration) of loop loopIndex; prevPos is where it was in that loop.</summary>
        internal abstract void ApplyLoop(int loopIndex, float pos, float prevPos);

        /// <summary>Back to the start values (a sequence restarting its loop rewinds what it holds).</summary>
        internal abstract void Rewind();

        internal virtual void ResetLoop() {
        }

        internal float FullDuration {
            get { return LoopDuration * (loops < 0 ? 1 : Math.Max(1, loops)); }
        }

        /// <summary>A top-level frame: the delay, then the time moves on by dt.</summary>
        internal void UpdateTop(float dt) {
            if (!active || !playing || isComplete) {
                return;
            }
            dt *= timeScale;
            if (!_delayComplete) {
                _elapsedDelay += dt;
                if (_elapsedDelay < delay) {
                    return;
                }
                dt = _elapsedDelay - delay;
                _delayComplete = true;
            }
            GotoFull(_fullPosition + dt);
        }

        /// <summary>Moves to t seconds from the start (all loops), calling the callbacks passed on the way.</summary>
        internal void GotoFull(float t) {
            if (!active || isComplete) {
                return;
            }
            if (!started) {
                started = true;
                onStart?.Invoke();
                onPlay?.Invoke();
                if (!active) {
                    return;
                }
            }
            float d = LoopDuration;
            int totalLoops = loops == 0 ? 1 : loops;
            bool reachedEnd = false;
            int loopIndex;
            float pos;
            if (d <= 0) {
                reachedEnd = true;
                loopIndex = totalLoops < 0 ? 0 : totalLoops - 1;
                pos = 0;
            } else {
                if (totalLoops > 0 && t >= d * totalLoops) {
                    t = d * totalLoops;
                    reachedEnd = true;
                }
                loopIndex = (int)(t / d);
                pos = t - loopIndex * d;
                if (reachedEnd) {
                    loopIndex = totalLoops - 1;
                    pos = d;
                }
            }
            _fullPosition = t;
            while (_completedLoops < loopIndex) {
                ApplyLoop(_completedLoops, d, _loopPosition);
                if (!active) {
                    return;
                }
                _completedLoops++;
                onStepComplete?.Invoke();
                ResetLoop();
                _loopPosition = 0;
            }
            ApplyLoop(loopIndex, pos, _loopPosition);
            _loopPosition = pos;
            if (!active) {
                return;
            }
            onUpdate?.Invoke();
            if (reachedEnd && active) {
                isComplete = true;
                _completedLoops = totalLoops;
                onStepComplete?.Invoke();
                onComplete?.Invoke();
                if (autoKill && !isSequenced) {
                    Kill();
                }
            }
        }

        /// <summary>Back to the very start (nested tweens when their sequence loops).</summary>
        internal void ResetNested() {
            isComplete = false;
            started = false;
            _fullPosition = 0;
            _loopPosition = 0;
            _completedLoops = 0;
            ResetLoop();
        }

        public float Duration() {
            return Duration(true);
        }

        public float Duration(bool includeLoops) {
            if (!includeLoops) {
                return LoopDuration;
            }
            return loops < 0 ? float.PositiveInfinity : LoopDuration * Math.Max(1, loops);
        }

        public float Elapsed() {
            return Elapsed(true);
        }

        public float Elapsed(bool includeLoops) {
            return includeLoops ? _fullPosition : _loopPosition;
        }

        public int CompletedLoops() {
            return _completedLoops;
        }

        public bool IsActive() {
            return active;
        }

        public bool IsPlaying() {
            return active && playing && !isComplete;
        }

        public bool IsComplete() {
            return isComplete;
        }

        /// <summary>Stops the tween for good; with complete it first jumps to its end (not for endless loops).</summary>
        public void Kill() {
            Kill(false);
        }

        public void Kill(bool complete) {
            if (!active) {
                return;
            }
            if (complete && loops >= 0 && !isComplete) {
                bool keep = autoKill;
                autoKill = false;
                GotoFull(FullDuration);
                autoKill = keep;
            }
            if (!active) {
                return;
            }
            active = false;
            KillNested();
            onKill?.Invoke();
        }

        internal virtual void KillNested() {
        }

        public void Complete() {
            Complete(true);
        }

        public void Complete(bool withCallbacks) {
            if (!active || loops < 0 || isComplete) {
                return;
            }
            GotoFull(FullDuration);
        }

        public void Restart() {
            Restart(true);
        }

        public void Restart(bool includeDelay) {
            if (!active) {
                return;
            }
            Rewind();
            ResetNested();
            _elapsedDelay = 0;
            _delayComplete = !includeDelay;
            playing = true;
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

        internal TweenerCore(DOSetter<T> setter, T startValue, T endValue, float duration, Func<T, T, float, T> lerp) : this(null, setter, endValue, duration, lerp) {
            _startValue = startValue;
            _hasStart = true;
        }

        internal override float LoopDuration {
            get { return _duration; }
        }

        internal override void ApplyLoop(int loopIndex, float pos, float prevPos) {
            if (!_hasStart) {
                _hasStart = true;
                _startValue = _getter != null ? _getter() : default(T);
            }
            float p = _duration > 0 ? Math.Min(1, pos / _duration) : 1;
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1) {
                p = 1 - p;
            }
            _setter(_lerp(_startValue, _endValue, EaseMath.Evaluate(easeType, p)));
        }

        internal override void Rewind() {
            if (_hasStart && started) {
                _setter(_startValue);
            }
        }
    }

    /// <summary>
    /// Tweens, intervals and callbacks placed on a time line, played as one tween (loops restart
    /// from the start values; Yoyo and Incremental loops of a sequence also restart).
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
        private float _lastInsertTime;

        internal Sequence() {
        }

        internal override float LoopDuration {
            get { return _duration; }
        }

        public Sequence Append(Tween t) {
            return Insert(_duration, t);
        }

        public Sequence Prepend(Tween t) {
            if (!Nest(t)) {
                return this;
            }
            Shift(t.delay + t.FullDuration);
            Add(new Item { start = t.delay, tween = t });
            _lastInsertTime = 0;
            return this;
        }

        public Sequence Join(Tween t) {
            return Insert(_lastInsertTime, t);
        }

        public Sequence Insert(float atPosition, Tween t) {
            if (!Nest(t)) {
                return this;
            }
            Add(new Item { start = atPosition + t.delay, tween = t });
            _lastInsertTime = atPosition;
            _duration = Math.Max(_duration, atPosition + t.delay + t.FullDuration);
            return this;
        }

        public Sequence AppendInterval(float interval) {
            _lastInsertTime = _duration;
            _duration += Math.Max(0, interval);
            return this;
        }

        public Sequence PrependInterval(float interval) {
            Shift(Math.Max(0, interval));
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback) {
            return InsertCallback(_duration, callback);
        }

        public Sequence PrependCallback(TweenCallback callback) {
            return InsertCallback(0, callback);
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback) {
            if (callback != null) {
                Add(new Item { start = atPosition, callback = callback });
                _duration = Math.Max(_duration, atPosition);
            }
            return this;
        }

        private bool Nest(Tween t) {
            if (t == null || !t.active || t.isSequenced || t == this) {
                Debug.LogWarning("DOTween: a tween that is killed, null or already in a sequence cannot be added to a sequence");
                return false;
            }
            t.isSequenced = true;
            if (t.loops < 0) {
                t.loops = 1;
            }
            TweenManager.Remove(t);
            return true;
        }

        private void Add(Item item) {
            int i = _items.Count;
            while (i > 0 && _items[i - 1].start > item.start) {
                i--;
            }
            _items.Insert(i, item);
        }

        private void Shift(float by) {
            foreach (Item item in _items) {
                item.start += by;
            }
            _duration += by;
        }

        internal override void ApplyLoop(int loopIndex, float pos, float prevPos) {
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

    /// <summary>Makes tweens and finds or kills them by target or id.</summary>
    public static class DOTween {
        public static float timeScale = 1;
        public static Ease defaultEaseType = Ease.OutQuad;
        public static bool defaultAutoKill = true;

        public static Sequence Sequence() {
            return TweenManager.Add(new Sequence());
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) {
            return TweenManager.Add(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static Tweener To(DOGetter<double> getter, DOSetter<double> setter, double endValue, float duration) {
            return TweenManager.Add(new TweenerCore<double>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) {
            return TweenManager.Add(new TweenerCore<int>(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * t)));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) {
            return TweenManager.Add(new TweenerCore<Vector2>(getter, setter, endValue, duration, (a, b, t) => new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t)));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) {
            return TweenManager.Add(new TweenerCore<Vector3>(getter, setter, endValue, duration, (a, b, t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t)));
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) {
            return TweenManager.Add(new TweenerCore<Color>(getter, setter, endValue, duration, (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t)));
        }

        /// <summary>A tween of a value that lives only in the setter's calls.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration) {
            return TweenManager.Add(new TweenerCore<float>(setter, startValue, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        /// <summary>Kills the playing tweens whose target or id is targetOrId; how many were killed.</summary>
        public static int Kill(object targetOrId) {
            return Kill(targetOrId, false);
        }

        public static int Kill(object targetOrId, bool complete) {
            int n = 0;
            foreach (Tween t in TweenManager.All()) {
                if (t.active && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId))) {
                    t.Kill(complete);
                    n++;
                }
            }
            return n;
        }

        public static int KillAll() {
            return KillAll(false);
        }

        public static int KillAll(bool complete) {
            int n = 0;
            foreach (Tween t in TweenManager.All()) {
                if (t.active) {
                    t.Kill(complete);
                    n++;
                }
            }
            TweenManager.Clear();
            return n;
        }

        public static int Complete(object targetOrId) {
            int n = 0;
            foreach (Tween t in TweenManager.All()) {
                if (t.active && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId))) {
                    t.Complete();
                    n++;
                }
            }
            return n;
        }

        public static bool IsTweening(object targetOrId) {
            foreach (Tween t in TweenManager.All()) {
                if (t.IsPlaying() && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId))) {
                    return true;
                }
            }
            return false;
        }
    }

    public static class DOVirtual {
        /// <summary>Calls back after delay seconds.</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback) {
            return DelayedCall(delay, callback, true);
        }

        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale) {
            Sequence s = DOTween.Sequence().AppendInterval(delay).AppendCallback(callback);
            s.isIndependentUpdate = ignoreTimeScale;
            return s;
        }

        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate) {
            return DOTween.To(v => onVirtualUpdate(v), from, to, duration);
        }
    }

    /// <summary>Chained settings (they return the tween itself).</summary>
    public static class TweenSettingsExtensions {
        public static T SetTarget<T>(this T t, object target) where T : Tween {
            t.target = target;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween {
            t.id = id;
            return t;
        }

        /// <summary>loops -1 = forever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween {
            return SetLoops(t, loops, t.loopType);
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween {
            if (t.isSequenced) {
                return t;
            }
            t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween {
            t.easeType = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween {
            if (!t.isSequenced) {
                t.delay = delay;
            }
            return t;
        }

        public static T SetAutoKill<T>(this T t) where T : Tween {
            return SetAutoKill(t, true);
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        /// <summary>isIndependentUpdate: time goes by unscaled time.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween {
            t.onStart = action;
            return t;
        }

        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween {
            t.onPlay = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween {
            t.onUpdate = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween {
            t.onStepComplete = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween {
            t.onComplete = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween {
            t.onKill = action;
            return t;
        }
    }

    /// <summary>Playback control that returns the tween.</summary>
    public static class TweenExtensions {
        public static T Pause<T>(this T t) where T : Tween {
            t.playing = false;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween {
            t.playing = true;
            return t;
        }

        public static void TogglePause(this Tween t) {
            t.playing = !t.playing;
        }
    }

    /// <summary>Plays the top-level tweens once a frame from EngineLoop.onUpdate.</summary>
    internal static class TweenManager {
        private static readonly List<Tween> _active = new List<Tween>();
        private static readonly List<Tween> _pending = new List<Tween>();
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

        internal static List<Tween> All() {
            var all = new List<Tween>(_active);
            all.AddRange(_pending);
            return all;
        }

        internal static void Clear() {
            _active.Clear();
            _pending.Clear();
        }

        private static void Tick() {
            float dt = Time.deltaTime * DOTween.timeScale;
            float unscaled = Time.unscaledDeltaTime * DOTween.timeScale;
            foreach (Tween t in _active.ToArray()) {
                if (!t.active || t.isSequenced) {
                    continue;
                }
                try {
                    t.UpdateTop(t.isIndependentUpdate ? unscaled : dt);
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

    /// <summary>The ease curves (Robert Penner's equations), t from 0 to 1.</summary>
    internal static class EaseMath {
        private const float BackS = 1.70158f;

        internal static float Evaluate(Ease ease, float t) {
            switch (ease) {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - Pow(1 - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - Pow(-2 * t + 2, 3) / 2;
                case Ease.InQuart: return Pow(t, 4);
                case Ease.OutQuart: return 1 - Pow(1 - t, 4);
                case Ease.InOutQuart: return t < 0.5f ? 8 * Pow(t, 4) : 1 - Pow(-2 * t + 2, 4) / 2;
                case Ease.InQuint: return Pow(t, 5);
                case Ease.OutQuint: return 1 - Pow(1 - t, 5);
                case Ease.InOutQuint: return t < 0.5f ? 16 * Pow(t, 5) : 1 - Pow(-2 * t + 2, 5) / 2;
                case Ease.InExpo: return t == 0 ? 0 : Pow(2, 10 * t - 10);
                case Ease.OutExpo: return t == 1 ? 1 : 1 - Pow(2, -10 * t);
                case Ease.InOutExpo: return t == 0 ? 0 : t == 1 ? 1 : t < 0.5f ? Pow(2, 20 * t - 10) / 2 : (2 - Pow(2, -20 * t + 10)) / 2;
                case Ease.InCirc: return 1 - (float)Math.Sqrt(1 - t * t);
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc: return t < 0.5f ? (1 - (float)Math.Sqrt(1 - 4 * t * t)) / 2 : ((float)Math.Sqrt(1 - Pow(-2 * t + 2, 2)) + 1) / 2;
                case Ease.InBack: return t * t * ((BackS + 1) * t - BackS);
                case Ease.OutBack: return 1 + (BackS + 1) * Pow(t - 1, 3) + BackS * Pow(t - 1, 2);
                case Ease.InOutBack: {
                    const float c = BackS * 1.525f;
                    return t < 0.5f ? Pow(2 * t, 2) * ((c + 1) * 2 * t - c) / 2 : (Pow(2 * t - 2, 2) * ((c + 1) * (t * 2 - 2) + c) + 2) / 2;
                }
                case Ease.InElastic: return t == 0 ? 0 : t == 1 ? 1 : -Pow(2, 10 * t - 10) * (float)Math.Sin((t * 10 - 10.75) * (2 * Math.PI / 3));
                case Ease.OutElastic: return t == 0 ? 0 : t == 1 ? 1 : Pow(2, -10 * t) * (float)Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1;
                case Ease.InOutElastic: return t < 0.5f ? Evaluate(Ease.InElastic, 2 * t) / 2 : 0.5f + Evaluate(Ease.OutElastic, 2 * t - 1) / 2;
                case Ease.InBounce: return 1 - Bounce(1 - t);
                case Ease.OutBounce: return Bounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2;
                case Ease.Flash:
                case Ease.InFlash:
                case Ease.OutFlash:
                case Ease.InOutFlash:
                    return t;
                case Ease.Unset:
                case Ease.OutQuad:
                default:
                    return 1 - (1 - t) * (1 - t);
            }
        }

        private static float Pow(float a, float b) {
            return (float)Math.Pow(a, b);
        }

        private static float Bounce(float t) {
            const float n = 7.5625f;
            const float d = 2.75f;
            if (t < 1 / d) {
                return n * t * t;
            }
            if (t < 2 / d) {
                t -= 1.5f / d;
                return n * t * t + 0.75f;
            }
            if (t < 2.5 / d) {
                t -= 2.25f / d;
                return n * t * t + 0.9375f;
            }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
