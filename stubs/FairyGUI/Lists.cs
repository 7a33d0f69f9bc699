// Stand-in for FairyGUI: GList with its item pool, ScrollPane, GObjectPool and SwipeGesture.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI {
    public delegate void ListItemRenderer(int index, GObject item);
    public delegate string ListItemProvider(int index);

    public enum ListSelectionMode {
        Single,
        Multiple,
        Multiple_SingleClick,
        None
    }

    /// <summary>
    /// A list of items made from defaultItem (or itemProvider's url). numItems makes or pools
    /// items, then itemRenderer fills each one. A virtual list here still makes every item, so
    /// child index and item index are the same.
    /// </summary>
    public class GList : GComponent {
        public string defaultItem;
        public ListItemRenderer itemRenderer;
        public ListItemProvider itemProvider;
        public ListSelectionMode selectionMode = ListSelectionMode.Single;
        public bool foldInvisibleItems;

        private readonly GObjectPool _pool = new GObjectPool(null);
        private readonly ScrollPane _scrollPane;
        private bool _virtual;
        private int _numItems;
        private EventListener _onClickItem;

        public GList() {
            _scrollPane = new ScrollPane(this);
        }

        public EventListener onClickItem {
            get { return _onClickItem ?? (_onClickItem = new EventListener(this, "onClickItem")); }
        }

        public override ScrollPane scrollPane {
            get { return _scrollPane; }
        }

        public GObjectPool itemPool {
            get { return _pool; }
        }

        public bool isVirtual {
            get { return _virtual; }
        }

        public void SetVirtual() {
            _virtual = true;
        }

        public void SetVirtualAndLoop() {
            _virtual = true;
        }

        /// <summary>An item from the pool (url, else defaultItem; a plain button when there is neither).</summary>
        public GObject GetFromPool(string url) {
            if (string.IsNullOrEmpty(url)) {
                url = defaultItem;
            }
            GObject obj;
            if (string.IsNullOrEmpty(url)) {
                GButton b = new GButton();
                b.mode = ButtonMode.Radio;
                obj = b;
            } else {
                obj = _pool.GetObject(url);
            }
            if (obj != null) {
                obj.visible = true;
            }
            return obj;
        }

        public void ReturnToPool(GObject obj) {
            _pool.ReturnObject(obj);
        }

        public GObject AddItemFromPool() {
            return AddItemFromPool(null);
        }

        public GObject AddItemFromPool(string url) {
            GObject obj = GetFromPool(url);
            if (obj == null) {
                Debug.LogError("FairyGUI: GList " + StageDriver.DisplayName(this) + " cannot make an item from '" + (url ?? defaultItem) + "'");
                return null;
            }
            return AddChild(obj);
        }

        public void RemoveChildToPoolAt(int index) {
            GObject child = RemoveChildAt(index);
            ReturnToPool(child);
        }

        public void RemoveChildToPool(GObject child) {
            RemoveChild(child);
            ReturnToPool(child);
        }

        public void RemoveChildrenToPool() {
            RemoveChildrenToPool(0, -1);
        }

        public void RemoveChildrenToPool(int beginIndex, int endIndex) {
            if (endIndex < 0 || endIndex >= numChildren) {
                endIndex = numChildren - 1;
            }
            for (int i = beginIndex; i <= endIndex; ++i) {
                RemoveChildToPoolAt(beginIndex);
            }
        }

        internal override void ChildAdded(GObject child) {
            if (child is GButton b) {
                b.selected = false;
                b.changeStateOnClick = false;
            }
        }

        public int numItems {
            get { return _virtual ? _numItems : numChildren; }
            set {
                _numItems = value;
                if (itemProvider == null) {
                    int cnt = numChildren;
                    for (int i = cnt; i < value; i++) {
                        AddItemFromPool();
                    }
                    if (value < cnt) {
                        RemoveChildrenToPool(value, cnt - 1);
                    }
                } else {
                    for (int i = 0; i < value; i++) {
                        string url = itemProvider(i);
                        if (string.IsNullOrEmpty(url)) {
                            url = defaultItem;
                        }
                        url = UIPackage.NormalizeURL(url);
                        if (i < numChildren) {
                            GObject obj = GetChildAt(i);
                            if (obj.resourceURL != url) {
                                RemoveChildToPoolAt(i);
                                AddChildAt(GetFromPool(url), i);
                            }
                        } else {
                            AddItemFromPool(url);
                        }
                    }
                    if (numChildren > value) {
                        RemoveChildrenToPool(value, numChildren - 1);
                    }
                }
                if (itemRenderer != null) {
                    for (int i = 0; i < value && i < numChildren; i++) {
                        itemRenderer(i, GetChildAt(i));
                    }
                }
            }
        }

        public void RefreshVirtualList() {
            numItems = _numItems;
        }

        public int ChildIndexToItemIndex(int index) {
            return index;
        }

        public int ItemIndexToChildIndex(int index) {
            return index;
        }

        /// <summary>The first selected item (a selected button), or -1.</summary>
        public int selectedIndex {
            get {
                for (int i = 0; i < numChildren; i++) {
                    if (GetChildAt(i) is GButton b && b.selected) {
                        return i;
                    }
                }
                return -1;
            }
            set {
                if (value >= 0 && value < numChildren) {
                    if (selectionMode != ListSelectionMode.Multiple) {
                        ClearSelection();
                    }
                    AddSelection(value, false);
                } else {
                    ClearSelection();
                }
            }
        }

        public List<int> GetSelection() {
            var ret = new List<int>();
            for (int i = 0; i < numChildren; i++) {
                if (GetChildAt(i) is GButton b && b.selected) {
                    ret.Add(i);
                }
            }
            return ret;
        }

        public void AddSelection(int index, bool scrollItToView) {
            if (selectionMode == ListSelectionMode.None) {
                return;
            }
            if (selectionMode == ListSelectionMode.Single) {
                ClearSelection();
            }
            if (GetChildAt(index) is GButton b) {
                b.selected = true;
            }
        }

        public void RemoveSelection(int index) {
            if (GetChildAt(index) is GButton b) {
                b.selected = false;
            }
        }

        public void ClearSelection() {
            foreach (GObject o in GetChildren()) {
                if (o is GButton b) {
                    b.selected = false;
                }
            }
        }

        public void ScrollToView(int index) {
            ScrollToView(index, false, false);
        }

        public void ScrollToView(int index, bool ani, bool setFirst) {
            if (index >= 0 && index < numChildren) {
                _scrollPane.ScrollToView(GetChildAt(index), ani, setFirst);
            }
        }

        /// <summary>A click on an item: selection, then onClickItem with the item as data.</summary>
        internal void ItemClicked(GObject item) {
            if (item is GButton b && selectionMode != ListSelectionMode.None) {
                if (selectionMode == ListSelectionMode.Single) {
                    if (!b.selected) {
                        ClearSelection();
                        b.selected = true;
                    }
                } else {
                    b.selected = !b.selected;
                }
            }
            onClickItem.Call(item);
        }

        internal override void DisposeContent() {
            base.DisposeContent();
            _pool.Clear();
        }
    }

    /// <summary>Scrolling of a list: only the asked position is kept (every item is shown).</summary>
    public class ScrollPane : EventDispatcher {
        public bool touchEffect = true;
        public bool bouncebackEffect = true;
        public bool inertiaDisabled;

        internal ScrollPane(GComponent owner) {
            this.owner = owner;
        }

        public GComponent owner { get; private set; }
        public float posX { get; set; }
        public float posY { get; set; }

        public void ScrollToView(GObject obj) {
            ScrollToView(obj, false, false);
        }

        public void ScrollToView(GObject obj, bool ani) {
            ScrollToView(obj, ani, false);
        }

        public void ScrollToView(GObject obj, bool ani, bool setFirst) {
            if (obj != null) {
                posX = obj.x;
                posY = obj.y;
            }
        }

        public void ScrollTop() {
            posY = 0;
        }
    }

    /// <summary>Objects kept for reuse, by their package item url.</summary>
    public class GObjectPool {
        private readonly Dictionary<string, Queue<GObject>> _pool = new Dictionary<string, Queue<GObject>>();
        private readonly Transform _manager;

        public GObjectPool(Transform manager) {
            _manager = manager;
        }

        public int count {
            get {
                int n = 0;
                foreach (var q in _pool.Values) {
                    n += q.Count;
                }
                return n;
            }
        }

        public void Clear() {
            foreach (var q in _pool.Values) {
                foreach (GObject o in q) {
                    o.Dispose();
                }
            }
            _pool.Clear();
        }

        /// <summary>A pooled object of that url, else a new one from its package.</summary>
        public GObject GetObject(string url) {
            url = UIPackage.NormalizeURL(url);
            if (url == null) {
                return null;
            }
            Queue<GObject> q;
            if (_pool.TryGetValue(url, out q) && q.Count > 0) {
                return q.Dequeue();
            }
            return UIPackage.CreateObjectFromURL(url);
        }

        public void ReturnObject(GObject obj) {
            if (obj == null) {
                return;
            }
            string url = obj.resourceURL ?? string.Empty;
            Queue<GObject> q;
            if (!_pool.TryGetValue(url, out q)) {
                q = new Queue<GObject>();
                _pool[url] = q;
            }
            if (!q.Contains(obj)) {
                q.Enqueue(obj);
            }
        }
    }

    /// <summary>
    /// Swipe detection on host: after a touch begins on it, the first move raises onBegin, each
    /// move onMove, the end onEnd (position = offset from the start, delta = last step).
    /// </summary>
    public class SwipeGesture : EventDispatcher {
        private Vector2 _startPoint;
        private Vector2 _lastPoint;
        private bool _touchBegan;
        private bool _started;
        private EventListener _onBegin;
        private EventListener _onMove;
        private EventListener _onEnd;
        private EventListener _onAction;

        public Vector2 velocity;
        public Vector2 position;
        public Vector2 delta;
        public int actionDistance = 50;
        public bool snapping;

        public SwipeGesture(GObject host) {
            this.host = host;
            Enable(true);
        }

        public GObject host { get; private set; }

        public EventListener onBegin { get { return _onBegin ?? (_onBegin = new EventListener(this, "onSwipeBegin")); } }
        public EventListener onMove { get { return _onMove ?? (_onMove = new EventListener(this, "onSwipeMove")); } }
        public EventListener onEnd { get { return _onEnd ?? (_onEnd = new EventListener(this, "onSwipeEnd")); } }
        public EventListener onAction { get { return _onAction ?? (_onAction = new EventListener(this, "onSwipeAction")); } }

        public void Enable(bool value) {
            if (host == null) {
                return;
            }
            if (value) {
                host.onTouchBegin.Add(TouchBegin);
            } else {
                host.onTouchBegin.Remove(TouchBegin);
                if (_touchBegan) {
                    _touchBegan = false;
                    StageDriver.stage.onTouchMove.Remove(TouchMove);
                    StageDriver.stage.onTouchEnd.Remove(TouchEnd);
                }
            }
        }

        public void Dispose() {
            Enable(false);
            host = null;
        }

        private void TouchBegin(EventContext context) {
            InputEvent evt = context.inputEvent;
            _startPoint = host.GlobalToLocal(new Vector2(evt.x, evt.y));
            _lastPoint = _startPoint;
            _touchBegan = true;
            _started = false;
            velocity = Vector2.zero;
            position = Vector2.zero;
            delta = Vector2.zero;
            StageDriver.stage.onTouchMove.Add(TouchMove);
            StageDriver.stage.onTouchEnd.Add(TouchEnd);
        }

        private void TouchMove(EventContext context) {
            if (!_touchBegan || host == null) {
                return;
            }
            InputEvent evt = context.inputEvent;
            Vector2 pt = host.GlobalToLocal(new Vector2(evt.x, evt.y));
            delta = pt - _lastPoint;
            if (delta.x == 0 && delta.y == 0) {
                return;
            }
            float dt = Time.deltaTime > 0 ? Time.deltaTime : 1f / 60f;
            velocity = new Vector2(delta.x / dt, delta.y / dt);
            _lastPoint = pt;
            position = pt - _startPoint;
            if (!_started) {
                _started = true;
                onBegin.Call(evt);
            }
            onMove.Call(evt);
        }

        private void TouchEnd(EventContext context) {
            _touchBegan = false;
            StageDriver.stage.onTouchMove.Remove(TouchMove);
            StageDriver.stage.onTouchEnd.Remove(TouchEnd);
            if (!_started || host == null) {
                return;
            }
            _started = false;
            InputEvent evt = context.inputEvent;
            Vector2 pt = host.GlobalToLocal(new Vector2(evt.x, evt.y));
            delta = pt - _lastPoint;
            _lastPoint = pt;
            position = pt - _startPoint;
            onEnd.Call(evt);
            if (Mathf.Abs(position.x) > actionDistance || Mathf.Abs(position.y) > actionDistance) {
                onAction.Call(evt);
            }
        }
    }
}
