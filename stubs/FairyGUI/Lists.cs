// Stand-in for FairyGUI: GList with its item pool, ScrollPane, GObjectPool and SwipeGesture.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI {
    public delegate void ListItemRenderer(int index, GObject item);
    public delegate string ListItemProvider(int index);

    /// <summary>
    /// A list of items made from defaultItem (or itemProvider's url). numItems makes or pools
    /// items, then itemRenderer fills each one. A virtual list here still makes every item, so
    /// child index and item index are the same.
    /// </summary>
    public class GList : GComponent {
        public string defaultItem;
        public ListItemRenderer itemRenderer;
        public ListItemProvider itemProvider;

        private readonly GObjectPool _pool = new GObjectPool(null);
        private readonly ScrollPane _scrollPane = new ScrollPane();
        private bool _virtual;
        private int _numItems;
        private EventListener _onClickItem;

        public EventListener onClickItem {
            get { return _onClickItem ?? (_onClickItem = new EventListener(this, "onClickItem")); }
        }

        public ScrollPane scrollPane {
            get { return _scrollPane; }
        }

        /// <summary>
        /// Only sets a flag in this stub, so numItems still makes one child for every item, whereas
        /// a FairyGUI virtual list makes just the items in view and reuses them while it scrolls.
        /// </summary>
        public void SetVirtual() {
            _virtual = true;
        }

        /// <summary>An item from the pool (url, else defaultItem; a plain button when there is neither).</summary>
        private GObject GetFromPool(string url) {
            if (string.IsNullOrEmpty(url)) {
                url = defaultItem;
            }
            // With neither a url nor a defaultItem this stub makes a plain GButton, whereas
            // FairyGUI passes the empty url to its pool, which gives null.
            GObject obj = string.IsNullOrEmpty(url) ? new GButton() : _pool.GetObject(url);
            if (obj != null) {
                obj.visible = true;
            }
            return obj;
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
            _pool.ReturnObject(RemoveChildAt(index));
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

        /// <summary>
        /// Always returns the index unchanged because this stub keeps every item as a child,
        /// whereas a FairyGUI virtual list offsets the index by the first item in view.
        /// </summary>
        public int ChildIndexToItemIndex(int index) {
            return index;
        }

        /// <summary>A click on an item: selection, then onClickItem with the item as data.</summary>
        internal void ItemClicked(GObject item) {
            if (item is GButton b && !b.selected) {
                foreach (GObject o in GetChildren()) {
                    if (o is GButton other) {
                        other.selected = false;
                    }
                }
                b.selected = true;
            }
            onClickItem.Call(item);
        }

        internal override void DisposeContent() {
            base.DisposeContent();
            _pool.Clear();
        }
    }

    /// <summary>Scrolling of a list: nothing scrolls (every item is shown).</summary>
    public class ScrollPane : EventDispatcher {
        public bool touchEffect = true;

        internal ScrollPane() {
        }

        /// <summary>
        /// Does nothing in this stub, whereas FairyGUI scrolls the pane until obj is in view,
        /// animated when ani is true.
        /// </summary>
        public void ScrollToView(GObject obj, bool ani) {
        }
    }

    /// <summary>Objects kept for reuse, by their package item url.</summary>
    public class GObjectPool {
        private readonly Dictionary<string, Queue<GObject>> _pool = new Dictionary<string, Queue<GObject>>();

        /// <summary>manager: the transform pooled objects would be kept under (nothing is kept there).</summary>
        public GObjectPool(Transform manager) {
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
    /// move onMove, the end onEnd (after a move), each with the input event as data.
    /// </summary>
    public class SwipeGesture : EventDispatcher {
        private Vector2 _lastPoint;
        private bool _started;
        private EventListener _onBegin;
        private EventListener _onMove;
        private EventListener _onEnd;

        public SwipeGesture(GObject host) {
            this.host = host;
            host.onTouchBegin.Add(TouchBegin);
        }

        public GObject host { get; private set; }

        public EventListener onBegin { get { return _onBegin ?? (_onBegin = new EventListener(this, "onSwipeBegin")); } }
        public EventListener onMove { get { return _onMove ?? (_onMove = new EventListener(this, "onSwipeMove")); } }
        public EventListener onEnd { get { return _onEnd ?? (_onEnd = new EventListener(this, "onSwipeEnd")); } }

        private void TouchBegin(EventContext context) {
            InputEvent evt = context.inputEvent;
            _lastPoint = host.GlobalToLocal(new Vector2(evt.x, evt.y));
            _started = false;
            StageDriver.stage.onTouchMove.Add(TouchMove);
            StageDriver.stage.onTouchEnd.Add(TouchEnd);
        }

        private void TouchMove(EventContext context) {
            InputEvent evt = context.inputEvent;
            Vector2 pt = host.GlobalToLocal(new Vector2(evt.x, evt.y));
            if (pt.x == _lastPoint.x && pt.y == _lastPoint.y) {
                return;
            }
            _lastPoint = pt;
            if (!_started) {
                _started = true;
                onBegin.Call(evt);
            }
            onMove.Call(evt);
        }

        private void TouchEnd(EventContext context) {
            StageDriver.stage.onTouchMove.Remove(TouchMove);
            StageDriver.stage.onTouchEnd.Remove(TouchEnd);
            if (!_started) {
                return;
            }
            _started = false;
            onEnd.Call(context.inputEvent);
        }
    }
}
