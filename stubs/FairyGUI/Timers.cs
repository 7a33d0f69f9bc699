// Stand-in for FairyGUI: Timers, GTween/GTweener and the per-frame driver, all stepped from EngineLoop.onUpdate in game time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI {
    public delegate void TimerCallback(object param);

    /// <summary>
    /// Callbacks run every interval seconds, repeat times (0 = until removed). A timer added
    /// during a frame first runs in the next one.
    /// </summary>
    public class Timers {
        private class Entry {
            public float interval;
            public int repeat;
            public TimerCallback callback;
            public object param;
            public float elapsed;
            public bool deleted;
        }

        public static bool catchCallbackExceptions;

        private static Timers _inst;

        private readonly List<Entry> _items = new List<Entry>();
        private readonly List<Entry> _toAdd = new List<Entry>();

        public static Timers inst {
            get {
                if (_inst == null) {
                    _inst = new Timers();
                }
                FrameDriver.Ensure();
                return _inst;
            }
        }

        internal static Timers current {
            get { return _inst; }
        }

        internal static void ResetTimers() {
            _inst = null;
        }

        public void Add(float interval, int repeat, TimerCallback callback) {
            Add(interval, repeat, callback, null);
        }

        public void Add(float interval, int repeat, TimerCallback callback, object callbackParam) {
            if (callback == null) {
                Debug.LogWarning("FairyGUI: timer callback is null, " + interval + "," + repeat);
                return;
            }
            Entry t = Find(_items, callback) ?? Find(_toAdd, callback);
            if (t == null) {
                t = new Entry();
                t.callback = callback;
                _toAdd.Add(t);
            }
            t.interval = interval;
            t.repeat = repeat;
            t.param = callbackParam;
            t.elapsed = 0;
            t.deleted = false;
        }

        public void CallLater(TimerCallback callback) {
            Add(0.001f, 1, callback);
        }

        public void CallLater(TimerCallback callback, object callbackParam) {
            Add(0.001f, 1, callback, callbackParam);
        }

        public void AddUpdate(TimerCallback callback) {
            Add(0, 0, callback);
        }

        public void AddUpdate(TimerCallback callback, object callbackParam) {
            Add(0, 0, callback, callbackParam);
        }

        public bool Exists(TimerCallback callback) {
            Entry t = Find(_toAdd, callback);
            if (t != null) {
                return true;
            }
            t = Find(_items, callback);
            return t != null && !t.deleted;
        }

        public void Remove(TimerCallback callback) {
            Entry t = Find(_toAdd, callback);
            if (t != null) {
                _toAdd.Remove(t);
            }
            t = Find(_items, callback);
            if (t != null) {
                t.deleted = true;
            }
        }

        private static Entry Find(List<Entry> list, TimerCallback callback) {
            foreach (Entry e in list) {
                if (e.callback.Equals(callback)) {
                    return e;
                }
            }
            return null;
        }

        internal void Update(float dt) {
            foreach (Entry t in _items.ToArray()) {
                if (t.deleted) {
                    continue;
                }
                t.elapsed += dt;
                if (t.elapsed < t.interval) {
                    continue;
                }
                t.elapsed -= t.interval;
                if (t.elapsed < 0 || t.elapsed > 0.03f) {
                    t.elapsed = 0;
                }
                if (t.repeat > 0) {
                    t.repeat--;
                    if (t.repeat == 0) {
                        t.deleted = true;
                    }
                }
                try {
                    t.callback(t.param);
                } catch (Exception e) {
                    if (catchCallbackExceptions) {
                        t.deleted = true;
                    }
                    Debug.LogException(e);
                }
            }
            _items.RemoveAll(t => t.deleted);
            if (_toAdd.Count > 0) {
                _items.AddRange(_toAdd);
                _toAdd.Clear();
            }
        }
    }

    public delegate void GTweenCallback();
    public delegate void GTweenCallback1(GTweener tweener);

    public enum EaseType {
        Linear,
        SineIn, SineOut, SineInOut,
        QuadIn, QuadOut, QuadInOut,
        CubicIn, CubicOut, CubicInOut,
        QuartIn, QuartOut, QuartInOut,
        QuintIn, QuintOut, QuintInOut,
        ExpoIn, ExpoOut, ExpoInOut,
        CircIn, CircOut, CircInOut,
        ElasticIn, ElasticOut, ElasticInOut,
        BackIn, BackOut, BackInOut,
        BounceIn, BounceOut, BounceInOut,
        Custom
    }

    /// <summary>Which GObject property a tween with a target drives.</summary>
    public enum TweenPropType {
        None,
        X,
        Y,
        Z,
        XY,
        Position,
        Width,
        Height,
        Size,
        ScaleX,
        ScaleY,
        Scale,
        Rotation,
        RotationX,
        RotationY,
        Alpha,
        Progress
    }

    /// <summary>A tweened value: up to four floats (x, y, z, w) or a double (d).</summary>
    public class TweenValue {
        public float x;
        public float y;
        public float z;
        public float w;
        public double d;

        public Vector2 vec2 {
            get { return new Vector2(x, y); }
            set {
                x = value.x;
                y = value.y;
            }
        }

        public Vector3 vec3 {
            get { return new Vector3(x, y, z); }
            set {
                x = value.x;
                y = value.y;
                z = value.z;
            }
        }

        public Color color {
            get { return new Color(x, y, z, w); }
            set {
                x = value.r;
                y = value.g;
                z = value.b;
                w = value.a;
            }
        }

        internal void CopyFrom(TweenValue v) {
            x = v.x;
            y = v.y;
            z = v.z;
            w = v.w;
            d = v.d;
        }
    }

    /// <summary>Starts tweens (they run from the next frame) and finds or kills them by target.</summary>
    public static class GTween {
        internal static readonly List<GTweener> active = new List<GTweener>();
        internal static readonly List<GTweener> pending = new List<GTweener>();

        public static GTweener To(float startValue, float endValue, float duration) {
            GTweener t = New(duration, 1);
            t.startValue.x = startValue;
            t.endValue.x = endValue;
            return t;
        }

        public static GTweener To(Vector2 startValue, Vector2 endValue, float duration) {
            GTweener t = New(duration, 2);
            t.startValue.vec2 = startValue;
            t.endValue.vec2 = endValue;
            return t;
        }

        public static GTweener To(Vector3 startValue, Vector3 endValue, float duration) {
            GTweener t = New(duration, 3);
            t.startValue.vec3 = startValue;
            t.endValue.vec3 = endValue;
            return t;
        }

        public static GTweener To(Color startValue, Color endValue, float duration) {
            GTweener t = New(duration, 4);
            t.startValue.color = startValue;
            t.endValue.color = endValue;
            return t;
        }

        public static GTweener ToDouble(double startValue, double endValue, float duration) {
            GTweener t = New(duration, 5);
            t.startValue.d = startValue;
            t.endValue.d = endValue;
            return t;
        }

        public static GTweener DelayedCall(float delay) {
            return New(0, 0).SetDelay(delay);
        }

        private static GTweener New(float duration, int valueSize) {
            var t = new GTweener(duration, valueSize);
            pending.Add(t);
            FrameDriver.Ensure();
            return t;
        }

        public static bool IsTweening(object target) {
            return GetTween(target) != null;
        }

        public static bool IsTweening(object target, TweenPropType propType) {
            return GetTween(target, propType) != null;
        }

        public static void Kill(object target) {
            Kill(target, TweenPropType.None, false);
        }

        public static void Kill(object target, bool complete) {
            Kill(target, TweenPropType.None, complete);
        }

        public static void Kill(object target, TweenPropType propType, bool complete) {
            foreach (GTweener t in All()) {
                if (!t._killed && t.target == target && (propType == TweenPropType.None || t.propType == propType)) {
                    t.Kill(complete);
                }
            }
        }

        public static GTweener GetTween(object target) {
            return GetTween(target, TweenPropType.None);
        }

        public static GTweener GetTween(object target, TweenPropType propType) {
            foreach (GTweener t in All()) {
                if (!t._killed && t.target == target && (propType == TweenPropType.None || t.propType == propType)) {
                    return t;
                }
            }
            return null;
        }

        public static void Clean() {
            active.Clear();
            pending.Clear();
        }

        private static List<GTweener> All() {
            var all = new List<GTweener>(active);
            all.AddRange(pending);
            return all;
        }

        internal static void Update(float dt, float unscaledDt) {
            foreach (GTweener t in active.ToArray()) {
                t.Update(t.ignoreEngineTimeScale ? unscaledDt : dt);
            }
            active.RemoveAll(t => t._killed);
            pending.RemoveAll(t => t._killed);
            active.AddRange(pending);
            pending.Clear();
        }

        internal static float Ease(EaseType ease, float t) {
            const float s = 1.70158f;
            switch (ease) {
                case EaseType.Linear: return t;
                case EaseType.SineIn: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case EaseType.SineOut: return (float)Math.Sin(t * Math.PI / 2);
                case EaseType.SineInOut: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
                case EaseType.QuadIn: return t * t;
                case EaseType.QuadInOut: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case EaseType.CubicIn: return t * t * t;
                case EaseType.CubicOut: return 1 - (1 - t) * (1 - t) * (1 - t);
                case EaseType.CubicInOut: return t < 0.5f ? 4 * t * t * t : 1 - 4 * (1 - t) * (1 - t) * (1 - t);
                case EaseType.BackIn: return t * t * ((s + 1) * t - s);
                case EaseType.BackOut: {
                    float u = t - 1;
                    return u * u * ((s + 1) * u + s) + 1;
                }
                case EaseType.QuadOut:
                default:
                    return 1 - (1 - t) * (1 - t);
            }
        }
    }

    /// <summary>
    /// One tween: from startValue to endValue over duration after delay, repeated (yoyo or not),
    /// applied to its target's property when it has one.
    /// </summary>
    public class GTweener {
        private readonly int _valueSize;
        private float _delay;
        private float _duration;
        private EaseType _ease = EaseType.QuadOut;
        private int _repeat;
        private bool _yoyo;
        private float _timeScale = 1;
        private bool _paused;
        private float _elapsed;
        private bool _started;
        private bool _completed;
        internal bool _killed;
        private GTweenCallback _onUpdate0;
        private GTweenCallback1 _onUpdate1;
        private GTweenCallback _onStart0;
        private GTweenCallback1 _onStart1;
        private GTweenCallback _onComplete0;
        private GTweenCallback1 _onComplete1;

        public readonly TweenValue startValue = new TweenValue();
        public readonly TweenValue endValue = new TweenValue();
        public readonly TweenValue value = new TweenValue();
        public readonly TweenValue deltaValue = new TweenValue();

        internal bool ignoreEngineTimeScale;

        internal GTweener(float duration, int valueSize) {
            _duration = duration;
            _valueSize = valueSize;
        }

        public object target { get; private set; }
        public TweenPropType propType { get; private set; }
        public object userData { get; private set; }
        public float delay { get { return _delay; } }
        public float duration { get { return _duration; } }
        public int repeat { get { return _repeat; } }
        public float normalizedTime { get; private set; }
        public bool completed { get { return _completed; } }
        public bool allCompleted { get { return _completed; } }

        public GTweener SetDelay(float value) {
            _delay = value;
            return this;
        }

        public GTweener SetDuration(float value) {
            _duration = value;
            return this;
        }

        public GTweener SetEase(EaseType value) {
            _ease = value;
            return this;
        }

        /// <summary>repeat extra passes (-1 forever); yoyo runs every other pass backwards.</summary>
        public GTweener SetRepeat(int times) {
            return SetRepeat(times, false);
        }

        public GTweener SetRepeat(int times, bool yoyo) {
            _repeat = times;
            _yoyo = yoyo;
            return this;
        }

        public GTweener SetTimeScale(float value) {
            _timeScale = value;
            return this;
        }

        public GTweener SetIgnoreEngineTimeScale(bool value) {
            ignoreEngineTimeScale = value;
            return this;
        }

        public GTweener SetTarget(object value) {
            return SetTarget(value, TweenPropType.None);
        }

        public GTweener SetTarget(object value, TweenPropType propType) {
            target = value;
            this.propType = propType;
            return this;
        }

        public GTweener SetUserData(object value) {
            userData = value;
            return this;
        }

        public GTweener SetPaused(bool paused) {
            _paused = paused;
            return this;
        }

        public GTweener OnUpdate(GTweenCallback callback) {
            _onUpdate0 = callback;
            return this;
        }

        public GTweener OnUpdate(GTweenCallback1 callback) {
            _onUpdate1 = callback;
            return this;
        }

        public GTweener OnStart(GTweenCallback callback) {
            _onStart0 = callback;
            return this;
        }

        public GTweener OnStart(GTweenCallback1 callback) {
            _onStart1 = callback;
            return this;
        }

        public GTweener OnComplete(GTweenCallback callback) {
            _onComplete0 = callback;
            return this;
        }

        public GTweener OnComplete(GTweenCallback1 callback) {
            _onComplete1 = callback;
            return this;
        }

        /// <summary>Stops the tween; with complete, it first jumps to the end and calls OnComplete.</summary>
        public void Kill() {
            Kill(false);
        }

        public void Kill(bool complete) {
            if (_killed) {
                return;
            }
            if (complete && !_completed) {
                if (!_started) {
                    _started = true;
                    CallStart();
                }
                Apply(_yoyo && _repeat > 0 && _repeat % 2 == 1 ? 0 : 1);
                _completed = true;
                CallComplete();
            }
            _killed = true;
        }

        internal void Update(float dt) {
            if (_killed || _paused) {
                return;
            }
            if (target is GObject g && g.isDisposed) {
                _killed = true;
                return;
            }
            _elapsed += dt * _timeScale;
            if (_elapsed < _delay) {
                return;
            }
            if (!_started) {
                _started = true;
                CallStart();
                if (_killed) {
                    return;
                }
            }
            float t = _elapsed - _delay;
            bool ended = false;
            float n;
            if (_duration <= 0) {
                n = 1;
                ended = true;
            } else {
                int pass = (int)(t / _duration);
                if (_repeat >= 0 && pass > _repeat) {
                    pass = _repeat;
                    ended = true;
                    n = 1;
                } else {
                    n = (t - pass * _duration) / _duration;
                }
                if (_yoyo && pass % 2 == 1) {
                    n = 1 - n;
                }
            }
            Apply(n);
            CallUpdate();
            if (ended && !_killed) {
                _completed = true;
                _killed = true;
                CallComplete();
            }
        }

        private void Apply(float n) {
            normalizedTime = n;
            float e = GTween.Ease(_ease, n);
            TweenValue old = new TweenValue();
            old.CopyFrom(value);
            value.x = startValue.x + (endValue.x - startValue.x) * e;
            value.y = startValue.y + (endValue.y - startValue.y) * e;
            value.z = startValue.z + (endValue.z - startValue.z) * e;
            value.w = startValue.w + (endValue.w - startValue.w) * e;
            value.d = startValue.d + (endValue.d - startValue.d) * e;
            deltaValue.x = value.x - old.x;
            deltaValue.y = value.y - old.y;
            deltaValue.z = value.z - old.z;
            deltaValue.w = value.w - old.w;
            deltaValue.d = value.d - old.d;
            ApplyToTarget();
        }

        private void ApplyToTarget() {
            GObject g = target as GObject;
            if (g == null || g.isDisposed) {
                return;
            }
            switch (propType) {
                case TweenPropType.X: g.x = value.x; break;
                case TweenPropType.Y: g.y = value.x; break;
                case TweenPropType.XY:
                case TweenPropType.Position: g.SetXY(value.x, value.y); break;
                case TweenPropType.Width: g.width = value.x; break;
                case TweenPropType.Height: g.height = value.x; break;
                case TweenPropType.Size: g.SetSize(value.x, value.y); break;
                case TweenPropType.ScaleX: g.scaleX = value.x; break;
                case TweenPropType.ScaleY: g.scaleY = value.x; break;
                case TweenPropType.Scale: g.SetScale(value.x, value.y); break;
                case TweenPropType.Rotation: g.rotation = value.x; break;
                case TweenPropType.Alpha: g.alpha = value.x; break;
                case TweenPropType.Progress:
                    if (g is GProgressBar bar) {
                        bar.Update(_valueSize == 5 ? value.d : value.x);
                    }
                    break;
            }
        }

        private void CallStart() {
            _onStart0?.Invoke();
            _onStart1?.Invoke(this);
        }

        private void CallUpdate() {
            _onUpdate0?.Invoke();
            _onUpdate1?.Invoke(this);
        }

        private void CallComplete() {
            _onComplete0?.Invoke();
            _onComplete1?.Invoke(this);
        }
    }

    /// <summary>
    /// Steps the UI once a frame from EngineLoop.onUpdate: timers, tweens, transitions, then
    /// every visible on-stage object (movie clips advance, components get OnUpdate).
    /// </summary>
    internal static class FrameDriver {
        internal static readonly List<Transition> playingTransitions = new List<Transition>();
        private static readonly Action TickAction = Tick;

        private static bool _subscribed;

        /// <summary>Subscribes to EngineLoop.onUpdate once, so the frame order of the drivers stays as it began.</summary>
        internal static void Ensure() {
            if (!_subscribed) {
                _subscribed = true;
                EngineLoop.onUpdate += TickAction;
            }
        }

        internal static void Reset() {
            playingTransitions.Clear();
            GTween.Clean();
        }

        private static void Tick() {
            float dt = Time.deltaTime;
            float unscaled = Time.unscaledDeltaTime;
            if (Timers.current != null) {
                Timers.current.Update(unscaled);
            }
            GTween.Update(dt, unscaled);
            foreach (Transition t in playingTransitions.ToArray()) {
                try {
                    t.Tick(dt);
                } catch (Exception e) {
                    Debug.LogException(e);
                }
            }
            GRoot r = GRoot.current;
            if (r == null) {
                return;
            }
            var visible = new List<GObject>();
            Collect(r, visible);
            foreach (GObject o in visible) {
                if (o.isDisposed) {
                    continue;
                }
                try {
                    if (o is GMovieClip clip) {
                        clip.Advance(dt);
                    } else if (o is GComponent com) {
                        com.CallOnUpdate();
                    }
                } catch (Exception e) {
                    Debug.LogException(e);
                }
            }
        }

        private static void Collect(GComponent com, List<GObject> into) {
            foreach (GObject child in com.GetChildren()) {
                if (!child.visible) {
                    continue;
                }
                into.Add(child);
                if (child is GComponent c) {
                    Collect(c, into);
                }
            }
        }
    }
}
