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
            public float elapsed;
            public bool deleted;
        }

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

        public void Add(float interval, int repeat, TimerCallback callback) {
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
            t.elapsed = 0;
            t.deleted = false;
        }

        public void AddUpdate(TimerCallback callback) {
            Add(0, 0, callback);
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

        public bool Exists(TimerCallback callback) {
            Entry t = Find(_items, callback);
            return (t != null && !t.deleted) || Find(_toAdd, callback) != null;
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
                    // Each callback is always given null here, because this stub's Add takes no
                    // parameter; FairyGUI's Timers also has Add and AddUpdate overloads that take
                    // a callback parameter and pass it on to the callback.
                    t.callback(null);
                } catch (Exception e) {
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

    public delegate void GTweenCallback1(GTweener tweener);

    /// <summary>Which property of its object a tween drives.</summary>
    internal enum TweenPropType {
        None,
        XY,
        Size,
        Progress
    }

    /// <summary>Starts tweens of objects (they run from the next frame) and kills them by object.</summary>
    public static class GTween {
        private static readonly List<GTweener> _active = new List<GTweener>();
        private static readonly List<GTweener> _pending = new List<GTweener>();

        internal static GTweener Start(GTweener t) {
            _pending.Add(t);
            FrameDriver.Ensure();
            return t;
        }

        public static void Kill(object target, bool complete) {
            Kill(target, TweenPropType.None, complete);
        }

        internal static void Kill(object target, TweenPropType propType, bool complete) {
            var all = new List<GTweener>(_active);
            all.AddRange(_pending);
            foreach (GTweener t in all) {
                if (!t._killed && t.target == target && (propType == TweenPropType.None || t.propType == propType)) {
                    t.Kill(complete);
                }
            }
        }

        internal static void Update(float dt) {
            foreach (GTweener t in _active.ToArray()) {
                t.Update(dt);
            }
            _active.RemoveAll(t => t._killed);
            _pending.RemoveAll(t => t._killed);
            _active.AddRange(_pending);
            _pending.Clear();
        }
    }

    /// <summary>
    /// One tween of an object's position or size (x, y) or of a progress bar's value (d), from
    /// start to end over duration, eased by QuadOut (FairyGUI's default) or linear.
    /// </summary>
    public class GTweener {
        internal readonly GObject target;
        internal readonly TweenPropType propType;
        private readonly Vector2 _start;
        private readonly Vector2 _end;
        private readonly double _startD;
        private readonly double _endD;
        private readonly float _duration;
        private readonly bool _linear;
        private float _elapsed;
        private bool _completed;
        internal bool _killed;
        private GTweenCallback1 _onComplete;

        internal GTweener(GObject target, TweenPropType propType, Vector2 start, Vector2 end, float duration) {
            this.target = target;
            this.propType = propType;
            _start = start;
            _end = end;
            _duration = duration;
        }

        /// <summary>A linear tween of a progress bar's shown value.</summary>
        internal GTweener(GProgressBar target, double start, double end, float duration) : this(target, TweenPropType.Progress, Vector2.zero, Vector2.zero, duration) {
            _startD = start;
            _endD = end;
            _linear = true;
        }

        public GTweener OnComplete(GTweenCallback1 callback) {
            _onComplete = callback;
            return this;
        }

        /// <summary>Stops the tween; with complete, it first jumps to the end and calls OnComplete.</summary>
        internal void Kill(bool complete) {
            if (_killed) {
                return;
            }
            if (complete && !_completed) {
                Apply(1);
                _completed = true;
                _onComplete?.Invoke(this);
            }
            _killed = true;
        }

        internal void Update(float dt) {
            if (_killed) {
                return;
            }
            if (target.isDisposed) {
                _killed = true;
                return;
            }
            _elapsed += dt;
            bool ended = _duration <= 0 || _elapsed >= _duration;
            Apply(ended ? 1 : _elapsed / _duration);
            if (ended && !_killed) {
                _completed = true;
                _killed = true;
                _onComplete?.Invoke(this);
            }
        }

        private void Apply(float n) {
            float e = _linear ? n : 1 - (1 - n) * (1 - n);
            if (target.isDisposed) {
                return;
            }
            float x = _start.x + (_end.x - _start.x) * e;
            float y = _start.y + (_end.y - _start.y) * e;
            // Only position, size and a progress bar's value can be tweened in this stub;
            // FairyGUI's GTween can also tween other values, such as plain floats and colors.
            switch (propType) {
                case TweenPropType.XY: target.SetXY(x, y); break;
                case TweenPropType.Size: target.SetSize(x, y); break;
                case TweenPropType.Progress: ((GProgressBar)target).Update(_startD + (_endD - _startD) * e); break;
            }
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

        private static void Tick() {
            float dt = Time.deltaTime;
            if (Timers.current != null) {
                Timers.current.Update(Time.unscaledDeltaTime);
            }
            GTween.Update(dt);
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
                if (!child.internalVisible) {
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
