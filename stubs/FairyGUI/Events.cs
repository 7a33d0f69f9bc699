// Stand-in for FairyGUI: events (EventDispatcher, EventListener, EventContext, InputEvent) with capture and bubble phases.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI {
    public delegate void EventCallback0();
    public delegate void EventCallback1(EventContext context);

    /// <summary>
    /// The touch or key data of the event being dispatched.
    /// </summary>
    public class InputEvent {
        public float x;
        public float y;
        public int touchId;
        public int button;
        public int clickCount = 1;

        public Vector2 position {
            get { return new Vector2(x, y); }
        }
    }

    /// <summary>
    /// What a callback receives: who dispatches (sender), where it started (initiator), the data.
    /// </summary>
    public class EventContext {
        public EventDispatcher sender { get; internal set; }
        public object initiator { get; internal set; }
        public InputEvent inputEvent { get; internal set; }
        public string type { get; internal set; }
        public object data;

        internal bool stopsPropagation;
        internal bool defaultPrevented;
        internal bool touchCaptured;

        public void StopPropagation() {
            stopsPropagation = true;
        }

        public void PreventDefault() {
            defaultPrevented = true;
        }

        public bool isDefaultPrevented {
            get { return defaultPrevented; }
        }

        /// <summary>In a touch-begin handler: the sender then gets the touch's moves and end.</summary>
        public void CaptureTouch() {
            touchCaptured = true;
        }

        public void UncaptureTouch() {
            touchCaptured = false;
        }
    }

    /// <summary>
    /// The callbacks of one event type on one dispatcher: normal (bubble) ones and capture ones.
    /// </summary>
    internal class EventBridge {
        internal readonly List<Delegate> callbacks = new List<Delegate>();
        internal readonly List<EventCallback1> captures = new List<EventCallback1>();

        internal bool isEmpty {
            get { return callbacks.Count == 0 && captures.Count == 0; }
        }

        internal void Add(Delegate d) {
            if (d == null) {
                return;
            }
            Remove(d);
            callbacks.Add(d);
        }

        internal void Remove(Delegate d) {
            if (d == null) {
                return;
            }
            int i = callbacks.FindIndex(x => x.GetType() == d.GetType() && x.Equals(d));
            if (i >= 0) {
                callbacks.RemoveAt(i);
            }
        }

        internal void AddCapture(EventCallback1 d) {
            if (d == null) {
                return;
            }
            RemoveCapture(d);
            captures.Add(d);
        }

        internal void RemoveCapture(EventCallback1 d) {
            int i = captures.FindIndex(x => x.Equals(d));
            if (i >= 0) {
                captures.RemoveAt(i);
            }
        }

        internal void Clear() {
            callbacks.Clear();
            captures.Clear();
        }

        internal void Call(EventContext context) {
            if (callbacks.Count == 0) {
                return;
            }
            foreach (Delegate d in callbacks.ToArray()) {
                if (d is EventCallback1 c1) {
                    c1(context);
                } else {
                    ((EventCallback0)d)();
                }
            }
        }

        internal void CallCapture(EventContext context) {
            if (captures.Count == 0) {
                return;
            }
            foreach (EventCallback1 d in captures.ToArray()) {
                d(context);
            }
        }
    }

    /// <summary>
    /// Holds listeners by event type; GObject, Controller, Transition and display objects are
    /// dispatchers.
    /// </summary>
    public class EventDispatcher {
        private Dictionary<string, EventBridge> _bridges;

        /// <summary>The input event of the touch being handled, given to every context meanwhile.</summary>
        internal static InputEvent currentInputEvent;

        internal EventBridge GetBridge(string type) {
            if (_bridges == null) {
                _bridges = new Dictionary<string, EventBridge>();
            }
            EventBridge bridge;
            if (!_bridges.TryGetValue(type, out bridge)) {
                bridge = new EventBridge();
                _bridges[type] = bridge;
            }
            return bridge;
        }

        internal EventBridge TryGetBridge(string type) {
            EventBridge bridge = null;
            if (_bridges != null) {
                _bridges.TryGetValue(type, out bridge);
            }
            return bridge;
        }

        public void AddEventListener(string type, EventCallback1 callback) {
            GetBridge(type).Add(callback);
        }

        public void AddEventListener(string type, EventCallback0 callback) {
            GetBridge(type).Add(callback);
        }

        public void RemoveEventListener(string type, EventCallback1 callback) {
            TryGetBridge(type)?.Remove(callback);
        }

        public void RemoveEventListener(string type, EventCallback0 callback) {
            TryGetBridge(type)?.Remove(callback);
        }

        public void RemoveEventListeners() {
            if (_bridges != null) {
                foreach (EventBridge b in _bridges.Values) {
                    b.Clear();
                }
            }
        }

        public bool hasEventListeners(string type) {
            EventBridge b = TryGetBridge(type);
            return b != null && !b.isEmpty;
        }

        /// <summary>Calls this dispatcher's listeners of the type; true when the default was prevented.</summary>
        public bool DispatchEvent(string type) {
            return DispatchEvent(type, null);
        }

        public bool DispatchEvent(string type, object data) {
            return DispatchEvent(type, data, this);
        }

        public bool DispatchEvent(string type, object data, object initiator) {
            EventBridge bridge = TryGetBridge(type);
            EventContext context = NewContext(type, data, initiator);
            context.sender = this;
            if (bridge != null) {
                bridge.CallCapture(context);
                bridge.Call(context);
            }
            return context.defaultPrevented;
        }

        /// <summary>
        /// Capture from the top ancestor down to this one, then bubble from this one up, stopping
        /// when a callback calls StopPropagation.
        /// </summary>
        public bool BubbleEvent(string type, object data) {
            return Bubble(type, data, null).defaultPrevented;
        }

        internal EventContext Bubble(string type, object data, List<EventDispatcher> touchMonitors) {
            EventContext context = NewContext(type, data, this);
            List<EventDispatcher> chain = new List<EventDispatcher>();
            for (EventDispatcher d = this; d != null; d = d.BubbleParent) {
                chain.Add(d);
            }
            for (int i = chain.Count - 1; i >= 0; i--) {
                EventBridge bridge = chain[i].TryGetBridge(type);
                if (bridge == null || bridge.captures.Count == 0) {
                    continue;
                }
                context.sender = chain[i];
                context.touchCaptured = false;
                bridge.CallCapture(context);
                if (context.touchCaptured && touchMonitors != null && !touchMonitors.Contains(chain[i])) {
                    touchMonitors.Add(chain[i]);
                }
            }
            if (!context.stopsPropagation) {
                for (int i = 0; i < chain.Count; i++) {
                    context.sender = chain[i];
                    context.touchCaptured = false;
                    chain[i].BeforeBubble(type, context);
                    EventBridge bridge = chain[i].TryGetBridge(type);
                    if (bridge != null) {
                        bridge.Call(context);
                    }
                    if (context.touchCaptured && touchMonitors != null && !touchMonitors.Contains(chain[i])) {
                        touchMonitors.Add(chain[i]);
                    }
                    if (context.stopsPropagation) {
                        break;
                    }
                }
            }
            return context;
        }

        /// <summary>The next dispatcher up when an event bubbles (a GObject's parent).</summary>
        internal virtual EventDispatcher BubbleParent {
            get { return null; }
        }

        /// <summary>The built-in reaction of a kind (button toggling, list item click) before its listeners.</summary>
        internal virtual void BeforeBubble(string type, EventContext context) {
        }

        private static EventContext NewContext(string type, object data, object initiator) {
            EventContext context = new EventContext();
            context.type = type;
            context.data = data;
            context.initiator = initiator;
            context.inputEvent = currentInputEvent ?? new InputEvent();
            return context;
        }
    }

    /// <summary>
    /// One event type of one dispatcher, as the game reaches it (onClick, onChanged, ...).
    /// </summary>
    public class EventListener {
        private readonly EventDispatcher _owner;
        private readonly string _type;

        public EventListener(EventDispatcher owner, string type) {
            _owner = owner;
            _type = type;
        }

        public string type {
            get { return _type; }
        }

        public EventDispatcher owner {
            get { return _owner; }
        }

        private EventBridge bridge {
            get { return _owner.GetBridge(_type); }
        }

        public void AddCapture(EventCallback1 callback) {
            bridge.AddCapture(callback);
        }

        public void RemoveCapture(EventCallback1 callback) {
            bridge.RemoveCapture(callback);
        }

        public void Add(EventCallback1 callback) {
            bridge.Add(callback);
        }

        public void Remove(EventCallback1 callback) {
            bridge.Remove(callback);
        }

        public void Add(EventCallback0 callback) {
            bridge.Add(callback);
        }

        public void Remove(EventCallback0 callback) {
            bridge.Remove(callback);
        }

        /// <summary>Replaces every normal callback with this one (null clears them).</summary>
        public void Set(EventCallback1 callback) {
            bridge.callbacks.Clear();
            if (callback != null) {
                bridge.Add(callback);
            }
        }

        public void Set(EventCallback0 callback) {
            bridge.callbacks.Clear();
            if (callback != null) {
                bridge.Add(callback);
            }
        }

        public void Clear() {
            bridge.Clear();
        }

        public bool isEmpty {
            get { return bridge.isEmpty; }
        }

        public bool Call() {
            return _owner.DispatchEvent(_type, null);
        }

        public bool Call(object data) {
            return _owner.DispatchEvent(_type, data);
        }

        public bool BubbleCall() {
            return _owner.BubbleEvent(_type, null);
        }

        public bool BubbleCall(object data) {
            return _owner.BubbleEvent(_type, data);
        }
    }
}
