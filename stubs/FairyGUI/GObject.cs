// Stand-in for FairyGUI: GObject, the base of every UI object (geometry, state, stage events, coordinates).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI {
    /// <summary>
    /// A UI object: position, size, scale, pivot, rotation, alpha, visible, touchable, its parent
    /// and the events it dispatches. Nothing is drawn.
    /// </summary>
    public class GObject : EventDispatcher {
        private static uint _idCounter;

        public string name = string.Empty;
        public object data;

        private float _x;
        private float _y;
        private float _width;
        private float _height;
        private float _scaleX = 1;
        private float _scaleY = 1;
        private float _pivotX;
        private float _pivotY;
        private bool _pivotAsAnchor;
        private float _rotation;
        private float _alpha = 1;
        private bool _visible = true;
        private bool _touchable = true;
        private bool _grayed;
        private int _sortingOrder;
        internal bool _disposed;

        private EventListener _onClick;
        private EventListener _onTouchBegin;
        private EventListener _onTouchMove;
        private EventListener _onTouchEnd;
        private EventListener _onAddedToStage;
        private EventListener _onRemovedFromStage;
        private EventListener _onPositionChanged;
        private EventListener _onSizeChanged;

        public GObject() {
            id = "_n" + (++_idCounter);
            displayObject = CreateDisplayObject();
            displayObject.gOwner = this;
        }

        internal virtual DisplayObject CreateDisplayObject() {
            return new DisplayObject();
        }

        public string id { get; private set; }
        public PackageItem packageItem { get; internal set; }
        public GComponent parent { get; internal set; }
        public DisplayObject displayObject { get; private set; }

        /// <summary>ui://packageId+itemId of the package item this object was made from.</summary>
        public string resourceURL {
            get { return packageItem != null ? "ui://" + packageItem.owner.id + packageItem.id : null; }
        }

        internal override EventDispatcher BubbleParent {
            get { return parent; }
        }

        /// <summary>A click reaching a list's item also makes the list raise onClickItem.</summary>
        internal override void BeforeBubble(string type, EventContext context) {
            if (type == "onClick" && parent is GList list) {
                list.ItemClicked(this);
            }
        }

        // ---- geometry ----

        public float x {
            get { return _x; }
            set { SetXY(value, _y); }
        }

        public float y {
            get { return _y; }
            set { SetXY(_x, value); }
        }

        public Vector2 xy {
            get { return new Vector2(_x, _y); }
            set { SetXY(value.x, value.y); }
        }

        public Vector3 position {
            get { return new Vector3(_x, _y, 0); }
            set { SetXY(value.x, value.y); }
        }

        public void SetXY(float xv, float yv) {
            if (_x != xv || _y != yv) {
                _x = xv;
                _y = yv;
                _onPositionChanged?.Call();
            }
        }

        public float width {
            get { return _width; }
            set { SetSize(value, _height); }
        }

        public float height {
            get { return _height; }
            set { SetSize(_width, value); }
        }

        public Vector2 size {
            get { return new Vector2(_width, _height); }
            set { SetSize(value.x, value.y); }
        }

        public void SetSize(float wv, float hv) {
            SetSize(wv, hv, false);
        }

        public void SetSize(float wv, float hv, bool ignorePivot) {
            if (wv < 0) {
                wv = 0;
            }
            if (hv < 0) {
                hv = 0;
            }
            if (_width != wv || _height != hv) {
                _width = wv;
                _height = hv;
                HandleSizeChanged();
                _onSizeChanged?.Call();
            }
        }

        internal virtual void HandleSizeChanged() {
        }

        public float actualWidth {
            get { return _width * _scaleX; }
        }

        public float actualHeight {
            get { return _height * _scaleY; }
        }

        public float scaleX {
            get { return _scaleX; }
            set { _scaleX = value; }
        }

        public float scaleY {
            get { return _scaleY; }
            set { _scaleY = value; }
        }

        public Vector2 scale {
            get { return new Vector2(_scaleX, _scaleY); }
            set { SetScale(value.x, value.y); }
        }

        public void SetScale(float sx, float sy) {
            _scaleX = sx;
            _scaleY = sy;
        }

        public float pivotX {
            get { return _pivotX; }
            set { SetPivot(value, _pivotY, _pivotAsAnchor); }
        }

        public float pivotY {
            get { return _pivotY; }
            set { SetPivot(_pivotX, value, _pivotAsAnchor); }
        }

        public Vector2 pivot {
            get { return new Vector2(_pivotX, _pivotY); }
            set { SetPivot(value.x, value.y, _pivotAsAnchor); }
        }

        /// <summary>When true, x/y place the pivot point instead of the top-left corner.</summary>
        public bool pivotAsAnchor {
            get { return _pivotAsAnchor; }
        }

        public void SetPivot(float px, float py) {
            SetPivot(px, py, false);
        }

        public void SetPivot(float px, float py, bool asAnchor) {
            _pivotX = px;
            _pivotY = py;
            _pivotAsAnchor = asAnchor;
        }

        /// <summary>Degrees, clockwise on screen.</summary>
        public float rotation {
            get { return _rotation; }
            set { _rotation = value; }
        }

        public float alpha {
            get { return _alpha; }
            set { _alpha = Mathf.Clamp01(value); }
        }

        public bool visible {
            get { return _visible; }
            set { _visible = value; }
        }

        public bool touchable {
            get { return _touchable; }
            set { _touchable = value; }
        }

        public bool grayed {
            get { return _grayed; }
            set { _grayed = value; }
        }

        public bool enabled {
            get { return !_grayed && _touchable; }
            set {
                grayed = !value;
                touchable = value;
            }
        }

        /// <summary>Children with a higher sorting order stay above the others in their parent.</summary>
        public int sortingOrder {
            get { return _sortingOrder; }
            set {
                if (value < 0) {
                    value = 0;
                }
                if (_sortingOrder != value) {
                    _sortingOrder = value;
                    parent?.ChildSortingOrderChanged(this);
                }
            }
        }

        /// <summary>The text the kind shows (a text field's text, a button's title); null when it has none.</summary>
        public virtual string text {
            get { return null; }
            set { }
        }

        public virtual string icon {
            get { return null; }
            set { }
        }

        public void InvalidateBatchingState() {
        }

        /// <summary>Builds the object from its package item (components add their children).</summary>
        public virtual void ConstructFromResource() {
        }

        // ---- tree ----

        public bool onStage {
            get {
                GObject p = this;
                while (p.parent != null) {
                    p = p.parent;
                }
                return p is GRoot && ReferenceEquals(p, GRoot.current);
            }
        }

        public GRoot root {
            get {
                GObject p = this;
                while (p != null) {
                    if (p is GRoot r) {
                        return r;
                    }
                    p = p.parent;
                }
                return GRoot.inst;
            }
        }

        public void RemoveFromParent() {
            parent?.RemoveChild(this);
        }

        public bool isDisposed {
            get { return _disposed; }
        }

        /// <summary>Removes the object from its parent and releases it (a component, its children too).</summary>
        public virtual void Dispose() {
            if (_disposed) {
                return;
            }
            _disposed = true;
            RemoveFromParent();
            DisposeContent();
            RemoveEventListeners();
            displayObject.Dispose();
        }

        internal virtual void DisposeContent() {
        }

        /// <summary>
        /// Raises onAddedToStage / onRemovedFromStage on this object and its descendants (parents
        /// first). Children added meanwhile get their own call from AddChild.
        /// </summary>
        internal void BroadcastStage(bool added) {
            GObject[] children = this is GComponent com ? com.GetChildren() : null;
            StageChanged(added);
            if (added) {
                _onAddedToStage?.Call();
            } else {
                _onRemovedFromStage?.Call();
            }
            if (children != null) {
                foreach (GObject child in children) {
                    if (child.parent == this) {
                        child.BroadcastStage(added);
                    }
                }
            }
        }

        /// <summary>The kind's own reaction to entering or leaving the stage, before the listeners.</summary>
        internal virtual void StageChanged(bool added) {
        }

        public GComponent asCom { get { return this as GComponent; } }
        public GButton asButton { get { return this as GButton; } }
        public GLabel asLabel { get { return this as GLabel; } }
        public GProgressBar asProgress { get { return this as GProgressBar; } }
        public GSlider asSlider { get { return this as GSlider; } }
        public GComboBox asComboBox { get { return this as GComboBox; } }
        public GTextField asTextField { get { return this as GTextField; } }
        public GRichTextField asRichTextField { get { return this as GRichTextField; } }
        public GTextInput asTextInput { get { return this as GTextInput; } }
        public GLoader asLoader { get { return this as GLoader; } }
        public GList asList { get { return this as GList; } }
        public GGraph asGraph { get { return this as GGraph; } }
        public GGroup asGroup { get { return this as GGroup; } }
        public GImage asImage { get { return this as GImage; } }
        public GMovieClip asMovieClip { get { return this as GMovieClip; } }

        // ---- events ----

        public EventListener onClick { get { return _onClick ?? (_onClick = new EventListener(this, "onClick")); } }
        public EventListener onTouchBegin { get { return _onTouchBegin ?? (_onTouchBegin = new EventListener(this, "onTouchBegin")); } }
        public EventListener onTouchMove { get { return _onTouchMove ?? (_onTouchMove = new EventListener(this, "onTouchMove")); } }
        public EventListener onTouchEnd { get { return _onTouchEnd ?? (_onTouchEnd = new EventListener(this, "onTouchEnd")); } }
        public EventListener onAddedToStage { get { return _onAddedToStage ?? (_onAddedToStage = new EventListener(this, "onAddedToStage")); } }
        public EventListener onRemovedFromStage { get { return _onRemovedFromStage ?? (_onRemovedFromStage = new EventListener(this, "onRemovedFromStage")); } }
        public EventListener onPositionChanged { get { return _onPositionChanged ?? (_onPositionChanged = new EventListener(this, "onPositionChanged")); } }
        public EventListener onSizeChanged { get { return _onSizeChanged ?? (_onSizeChanged = new EventListener(this, "onSizeChanged")); } }

        // ---- coordinates (stage = GRoot space, 750 x 1334) ----

        private Vector2 PivotPixels {
            get { return new Vector2(_pivotX * _width, _pivotY * _height); }
        }

        private Vector2 TopLeft {
            get { return _pivotAsAnchor ? new Vector2(_x - _pivotX * _width, _y - _pivotY * _height) : new Vector2(_x, _y); }
        }

        /// <summary>A point of this object's space in its parent's space.</summary>
        internal Vector2 LocalToParent(Vector2 p) {
            Vector2 pv = PivotPixels;
            float qx = (p.x - pv.x) * _scaleX;
            float qy = (p.y - pv.y) * _scaleY;
            if (_rotation != 0) {
                double r = _rotation * Math.PI / 180;
                float c = (float)Math.Cos(r);
                float s = (float)Math.Sin(r);
                float rx = qx * c - qy * s;
                float ry = qx * s + qy * c;
                qx = rx;
                qy = ry;
            }
            Vector2 tl = TopLeft;
            return new Vector2(tl.x + pv.x + qx, tl.y + pv.y + qy);
        }

        internal Vector2 ParentToLocal(Vector2 p) {
            Vector2 pv = PivotPixels;
            Vector2 tl = TopLeft;
            float qx = p.x - tl.x - pv.x;
            float qy = p.y - tl.y - pv.y;
            if (_rotation != 0) {
                double r = -_rotation * Math.PI / 180;
                float c = (float)Math.Cos(r);
                float s = (float)Math.Sin(r);
                float rx = qx * c - qy * s;
                float ry = qx * s + qy * c;
                qx = rx;
                qy = ry;
            }
            qx = _scaleX != 0 ? qx / _scaleX : 0;
            qy = _scaleY != 0 ? qy / _scaleY : 0;
            return new Vector2(qx + pv.x, qy + pv.y);
        }

        public Vector2 LocalToGlobal(Vector2 pt) {
            GObject o = this;
            while (o != null && !(o is GRoot)) {
                pt = o.LocalToParent(pt);
                o = o.parent;
            }
            return pt;
        }

        public Vector2 GlobalToLocal(Vector2 pt) {
            var chain = new List<GObject>();
            for (GObject o = this; o != null && !(o is GRoot); o = o.parent) {
                chain.Add(o);
            }
            for (int i = chain.Count - 1; i >= 0; i--) {
                pt = chain[i].ParentToLocal(pt);
            }
            return pt;
        }

        public Rect LocalToGlobal(Rect rect) {
            return TransformRect(rect, null);
        }

        public Rect GlobalToLocal(Rect rect) {
            return GRoot.inst.TransformRect(rect, this);
        }

        public Vector2 LocalToRoot(Vector2 pt, GRoot r) {
            Vector2 g = LocalToGlobal(pt);
            return r != null ? r.GlobalToLocal(g) : g;
        }

        public Vector2 RootToLocal(Vector2 pt, GRoot r) {
            Vector2 g = r != null ? r.LocalToGlobal(pt) : pt;
            return GlobalToLocal(g);
        }

        /// <summary>A point of this object's space in targetSpace's (the stage when null).</summary>
        public Vector2 TransformPoint(Vector2 pt, GObject targetSpace) {
            Vector2 g = LocalToGlobal(pt);
            return targetSpace != null ? targetSpace.GlobalToLocal(g) : g;
        }

        public Rect TransformRect(Rect rect, GObject targetSpace) {
            Vector2[] corners = {
                new Vector2(rect.x, rect.y),
                new Vector2(rect.x + rect.width, rect.y),
                new Vector2(rect.x, rect.y + rect.height),
                new Vector2(rect.x + rect.width, rect.y + rect.height)
            };
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (Vector2 c in corners) {
                Vector2 p = TransformPoint(c, targetSpace);
                minX = Math.Min(minX, p.x);
                minY = Math.Min(minY, p.y);
                maxX = Math.Max(maxX, p.x);
                maxY = Math.Max(maxY, p.y);
            }
            return new Rect(minX, minY, maxX - minX, maxY - minY);
        }

        /// <summary>Centres the object in its parent (in GRoot when it has none).</summary>
        public void Center() {
            Center(false);
        }

        public void Center(bool restraint) {
            GComponent r = parent ?? GRoot.inst;
            SetXY((int)((r.width - width) / 2), (int)((r.height - height) / 2));
        }

        public void MakeFullScreen() {
            size = GRoot.inst.size;
        }

        // ---- tweens ----

        public GTweener TweenMove(Vector2 endValue, float duration) {
            return GTween.To(xy, endValue, duration).SetTarget(this, TweenPropType.XY);
        }

        public GTweener TweenResize(Vector2 endValue, float duration) {
            return GTween.To(size, endValue, duration).SetTarget(this, TweenPropType.Size);
        }

        public override string ToString() {
            return GetType().Name + "(" + StageDriver.DisplayName(this) + ")";
        }
    }
}
