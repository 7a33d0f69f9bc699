// Stand-in for FairyGUI: events (EventDispatcher, EventListener, EventContext, InputEvent) with capture and bubble phases.
using System;
using System.Collections.Generic;

namespace FairyGUI {
    public delegate void EventCallback0();
    public delegate void EventCallback1(EventContext context);

    /// <summary>
    /// The touch or key data of the event being dispatched.
    /// </summary>
    public class InputEvent {
        public float x;
        public float y;
    }

    /// <summary>
    /// What a callback receives: who dispatches (sender), the input event, the data.
    /// </summary>
    public class EventContext {
        public EventDispatcher sender { get; internal set; }
        public InputEvent inputEvent { get; internal set; }
        public object data;

        internal bool stopsPropagation;

        public void StopPropagation() {
            stopsPropagation = true;
        }
    }

    /// <summary>
    /// The callbacks of one event type on one dispatcher: normal (bubble) ones and capture ones.
    /// </summary>
    internal class EventBridge {
        internal readonly List<Delegate> callbacks = new List<Delegate>();
        internal readonly List<Delegate> captures = new List<Delegate>();

        /// <summary>Adds the callback to the list (moved to the end when it is there already).</summary>
        internal static void Add(List<Delegate> list, Delegate d) {
            if (d != null) {
                Remove(list, d);
                list.Add(d);
            }
        }

        internal static void Remove(List<Delegate> list, Delegate d) {
            int i = d == null ? -1 : list.FindIndex(x => x.GetType() == d.GetType() && x.Equals(d));
            if (i >= 0) {
                list.RemoveAt(i);
            }
        }

        internal void Clear() {
            callbacks.Clear();
            captures.Clear();
        }

        internal void Call(EventContext context) {
            Invoke(callbacks, context);
        }

        internal void CallCapture(EventContext context) {
            Invoke(captures, context);
        }

        private static void Invoke(List<Delegate> list, EventContext context) {
            foreach (Delegate d in list.ToArray()) {
                if (d is EventCallback1 c1) {
                    c1(context);
                } else {
                    ((EventCallback0)d)();
                }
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

        internal void RemoveEventListeners() {
            if (_bridges != null) {
                foreach (EventBridge b in _bridges.Values) {
                    b.Clear();
                }
            }
        }

        /// <summary>Calls this dispatcher's listeners of the type (capture ones first).</summary>
        internal void DispatchEvent(string type, object data) {
            EventBridge bridge = TryGetBridge(type);
            EventContext context = NewContext(data);
            context.sender = this;
            if (bridge != null) {
                bridge.CallCapture(context);
                bridge.Call(context);
            }
        }

        /// <summary>
        /// Capture from the top ancestor down to this one, then bubble from this one up, stopping
        /// when a callback calls StopPropagation.
        /// </summary>
        internal void Bubble(string type) {
            EventContext context = NewContext(null);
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
                bridge.CallCapture(context);
            }
            if (!context.stopsPropagation) {
                for (int i = 0; i < chain.Count; i++) {
                    context.sender = chain[i];
                    chain[i].BeforeBubble(type, context);
                    EventBridge bridge = chain[i].TryGetBridge(type);
                    if (bridge != null) {
                        bridge.Call(context);
                    }
                    if (context.stopsPropagation) {
                        break;
                    }
                }
            }
        }

        /// <summary>The next dispatcher up when an event bubbles (a GObject's parent).</summary>
        internal virtual EventDispatcher BubbleParent {
            get { return null; }
        }

        /// <summary>The built-in reaction of a kind (button toggling, list item click) before its listeners.</summary>
        internal virtual void BeforeBubble(string type, EventContext context) {
        }

        private static EventContext NewContext(object data) {
            EventContext context = new EventContext();
            context.data = data;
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

        private EventBridge bridge {
            get { return _owner.GetBridge(_type); }
        }

        public void AddCapture(EventCallback1 callback) {
            EventBridge.Add(bridge.captures, callback);
        }

        public void RemoveCapture(EventCallback1 callback) {
            EventBridge.Remove(bridge.captures, callback);
        }

        public void Add(EventCallback1 callback) {
            EventBridge.Add(bridge.callbacks, callback);
        }

        public void Remove(EventCallback1 callback) {
            EventBridge.Remove(bridge.callbacks, callback);
        }

        public void Add(EventCallback0 callback) {
            EventBridge.Add(bridge.callbacks, callback);
        }

        public void Remove(EventCallback0 callback) {
            EventBridge.Remove(bridge.callbacks, callback);
        }

        public void Call() {
            _owner.DispatchEvent(_type, null);
        }

        public void Call(object data) {
            _owner.DispatchEvent(_type, data);
        }
    }
}
