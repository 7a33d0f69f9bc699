// Stand-in for FairyGUI: GComponent (children, controllers, transitions), Controller and Transition.
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using FairyGUI.Utils;

namespace FairyGUI {
    public delegate void PlayCompleteCallback();
    public delegate void TransitionHook();

    /// <summary>
    /// A UI object with children. Made from a package item, it gets the item's children,
    /// controllers and transitions in order, then ConstructFromXML.
    /// </summary>
    public class GComponent : GObject {
        private readonly List<GObject> _children = new List<GObject>();
        internal readonly List<Controller> _controllers = new List<Controller>();
        internal readonly List<Transition> _transitions = new List<Transition>();

        internal override DisplayObject CreateDisplayObject() {
            return new Container();
        }

        public Container container {
            get { return (Container)displayObject; }
        }

        // ---- children ----

        public int numChildren {
            get { return _children.Count; }
        }

        public GObject AddChild(GObject child) {
            return AddChildAt(child, _children.Count);
        }

        public virtual GObject AddChildAt(GObject child, int index) {
            if (child == null) {
                throw new ArgumentNullException(nameof(child));
            }
            if (child == this) {
                throw new ArgumentException("Cannot add a component to itself");
            }
            if (child.parent == this) {
                SetChildIndex(child, index);
                return child;
            }
            child.RemoveFromParent();
            // An index below 0 or above the child count puts the child at the end here, while
            // FairyGUI's AddChildAt throws for such an index.
            if (index < 0 || index > _children.Count) {
                index = _children.Count;
            }
            _children.Insert(index, child);
            child.parent = this;
            ChildAdded(child);
            if (onStage) {
                child.BroadcastStage(true);
            }
            return child;
        }

        public GObject RemoveChild(GObject child) {
            return RemoveChild(child, false);
        }

        public GObject RemoveChild(GObject child, bool dispose) {
            int i = _children.IndexOf(child);
            if (i >= 0) {
                RemoveChildAt(i, dispose);
            }
            return child;
        }

        public GObject RemoveChildAt(int index) {
            return RemoveChildAt(index, false);
        }

        public virtual GObject RemoveChildAt(int index, bool dispose) {
            if (index < 0 || index >= _children.Count) {
                throw new ArgumentOutOfRangeException(nameof(index), "Invalid child index: " + index);
            }
            GObject child = _children[index];
            if (onStage) {
                child.BroadcastStage(false);
            }
            int i = _children.IndexOf(child);
            if (i >= 0) {
                _children.RemoveAt(i);
                child.parent = null;
                ChildRemoved(child);
            }
            if (dispose) {
                child.Dispose();
            }
            return child;
        }

        internal virtual void ChildAdded(GObject child) {
        }

        internal virtual void ChildRemoved(GObject child) {
        }

        /// <summary>The first child with that name, or null.</summary>
        public GObject GetChild(string name) {
            foreach (GObject c in _children) {
                if (c.name == name) {
                    return c;
                }
            }
            return null;
        }

        public GObject GetChildAt(int index) {
            if (index < 0 || index >= _children.Count) {
                throw new ArgumentOutOfRangeException(nameof(index), "Invalid child index: " + index + " in " + StageDriver.DisplayName(this) + " (" + _children.Count + " children)");
            }
            return _children[index];
        }

        public GObject[] GetChildren() {
            return _children.ToArray();
        }

        public int GetChildIndex(GObject child) {
            return _children.IndexOf(child);
        }

        public void SetChildIndex(GObject child, int index) {
            int old = _children.IndexOf(child);
            if (old < 0) {
                throw new ArgumentException("Not a child of this container");
            }
            _children.RemoveAt(old);
            if (index < 0 || index > _children.Count) {
                index = _children.Count;
            }
            _children.Insert(index, child);
        }

        public bool IsAncestorOf(GObject obj) {
            for (GObject p = obj != null ? obj.parent : null; p != null; p = p.parent) {
                if (p == this) {
                    return true;
                }
            }
            return false;
        }

        // ---- controllers and transitions ----

        public List<Controller> controllers {
            get { return _controllers; }
        }

        public void AddController(Controller c) {
            c.parent = this;
            _controllers.Add(c);
        }

        public Controller GetController(string name) {
            return _controllers.Find(c => c.name == name);
        }

        public Controller GetControllerAt(int index) {
            if (index < 0 || index >= _controllers.Count) {
                throw new ArgumentOutOfRangeException(nameof(index), "Invalid controller index: " + index + " in " + StageDriver.DisplayName(this) + " (" + _controllers.Count + " controllers)");
            }
            return _controllers[index];
        }

        public Transition GetTransitionAt(int index) {
            if (index < 0 || index >= _transitions.Count) {
                throw new ArgumentOutOfRangeException(nameof(index), "Invalid transition index: " + index + " in " + StageDriver.DisplayName(this) + " (" + _transitions.Count + " transitions)");
            }
            return _transitions[index];
        }

        // ---- construction ----

        /// <summary>
        /// Builds the package item: controllers, children in order, transitions, the kind's own
        /// parts, then ConstructFromXML with the component's element.
        /// </summary>
        public override void ConstructFromResource() {
            if (packageItem == null) {
                return;
            }
            XElement e = packageItem.xml;
            UIPackage.BuildComponent(this, packageItem);
            ConstructExtension(e);
            ConstructFromXML(new XML(e));
        }

        /// <summary>The kind binds its named parts here (a button's title, a label's icon...).</summary>
        internal virtual void ConstructExtension(XElement e) {
        }

        public virtual void ConstructFromXML(XML xml) {
        }

        /// <summary>Called once a frame while the component is on the stage and visible.</summary>
        protected virtual void OnUpdate() {
        }

        internal void CallOnUpdate() {
            OnUpdate();
        }

        internal override void DisposeContent() {
            foreach (Transition t in _transitions) {
                t.Stop(false);
            }
            for (int i = _children.Count - 1; i >= 0; i--) {
                if (i >= _children.Count) {
                    continue;
                }
                GObject child = _children[i];
                _children.RemoveAt(i);
                child.parent = null;
                child.Dispose();
            }
        }
    }

    /// <summary>
    /// A state switch of a component: named pages, one selected; onChanged when it changes.
    /// </summary>
    public class Controller : EventDispatcher {
        public string name;
        internal readonly List<string> _pageNames = new List<string>();
        private int _selectedIndex = -1;
        private EventListener _onChanged;

        internal Controller(string name, IEnumerable<string> pages, int selected) {
            this.name = name;
            _pageNames.AddRange(pages);
            if (_pageNames.Count > 0) {
                _selectedIndex = Math.Max(0, Math.Min(selected, _pageNames.Count - 1));
            }
        }

        public GComponent parent { get; internal set; }

        public EventListener onChanged {
            get { return _onChanged ?? (_onChanged = new EventListener(this, "onChanged")); }
        }

        public int selectedIndex {
            get { return _selectedIndex; }
            // The setter only stores the index and raises onChanged, while FairyGUI's setter also
            // records the previous index and applies the controller to the parent's gears.
            set {
                if (_selectedIndex == value) {
                    return;
                }
                if (value > _pageNames.Count - 1) {
                    throw new IndexOutOfRangeException("Index out of bounds: " + value + " (controller '" + name + "' of " + (parent != null ? StageDriver.DisplayName(parent) : "?") + " has " + _pageNames.Count + " pages)");
                }
                _selectedIndex = value;
                _onChanged?.Call();
            }
        }

        /// <summary>The selected page's name; setting an unknown name selects page 0 (as FairyGUI does).</summary>
        public string selectedPage {
            get { return _selectedIndex >= 0 && _selectedIndex < _pageNames.Count ? _pageNames[_selectedIndex] : null; }
            set {
                int i = _pageNames.IndexOf(value);
                if (i == -1) {
                    i = 0;
                }
                selectedIndex = i;
            }
        }

        public bool HasPage(string aName) {
            return _pageNames.IndexOf(aName) != -1;
        }
    }

    /// <summary>
    /// An animation of a component: it plays for its duration (times over, after a delay) in game
    /// time, calls its hooks at the end of each pass, then the completion callback.
    /// </summary>
    public class Transition : EventDispatcher {
        public string name;
        public bool invalidateBatchingEveryFrame;

        private readonly GComponent _owner;
        /// <summary>
        /// The whole transition is one span of this length with no keyframed items, so playing
        /// changes nothing on the owner, while in FairyGUI a transition tweens the properties of
        /// the component's children.
        /// </summary>
        private readonly float _duration;
        private int _totalTimes;
        private int _doneTimes;
        private float _delay;
        private float _elapsed;
        private bool _playing;
        private PlayCompleteCallback _onComplete;
        private readonly List<KeyValuePair<string, TransitionHook>> _hooks = new List<KeyValuePair<string, TransitionHook>>();

        internal Transition(GComponent owner, string name, float duration) {
            _owner = owner;
            this.name = name;
            _duration = Math.Max(0, duration);
        }

        public void Play() {
            Play(1, 0, null);
        }

        public void Play(PlayCompleteCallback onComplete) {
            Play(1, 0, onComplete);
        }

        /// <summary>times -1 (or below 0) plays forever.</summary>
        public void Play(int times, float delay, PlayCompleteCallback onComplete) {
            Stop(true);
            _totalTimes = times == 0 ? 1 : times;
            _doneTimes = 0;
            _delay = Math.Max(0, delay);
            _elapsed = 0;
            _onComplete = onComplete;
            _playing = true;
            FrameDriver.playingTransitions.Add(this);
            FrameDriver.Ensure();
        }

        /// <summary>Stops at the end state without calling the completion callback.</summary>
        public void Stop() {
            Stop(false);
        }

        /// <summary>Ends the play; with processCallback the completion callback is called.</summary>
        internal void Stop(bool processCallback) {
            if (!_playing) {
                return;
            }
            _playing = false;
            FrameDriver.playingTransitions.Remove(this);
            PlayCompleteCallback cb = _onComplete;
            _onComplete = null;
            if (processCallback && cb != null) {
                cb();
            }
        }

        /// <summary>The hook is called each time a pass of the animation ends.</summary>
        public void SetHook(string label, TransitionHook callback) {
            // In FairyGUI a hook runs when play reaches the item carrying that label, but in this
            // stub every hook runs at the end of each pass and the label only picks which earlier
            // hook a new one replaces.
            _hooks.RemoveAll(h => h.Key == label);
            if (callback != null) {
                _hooks.Add(new KeyValuePair<string, TransitionHook>(label, callback));
            }
        }

        internal void Tick(float dt) {
            if (!_playing) {
                return;
            }
            if (_owner.isDisposed) {
                Stop(false);
                return;
            }
            if (_delay > 0) {
                _delay -= dt;
                if (_delay > 0) {
                    return;
                }
                dt = -_delay;
                _delay = 0;
            }
            _elapsed += dt;
            while (_playing && _elapsed >= _duration) {
                _elapsed -= _duration;
                foreach (var h in _hooks.ToArray()) {
                    h.Value();
                }
                if (!_playing) {
                    return;
                }
                _doneTimes++;
                if (_totalTimes > 0 && _doneTimes >= _totalTimes) {
                    Stop(true);
                    return;
                }
                if (_duration <= 0) {
                    return;
                }
            }
        }
    }
}
