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
        public string name = string.Empty;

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
        internal bool _disposed;

        private EventListener _onClick;
        private EventListener _onTouchBegin;
        private EventListener _onAddedToStage;
        private EventListener _onRemovedFromStage;

        public GObject() {
            displayObject = CreateDisplayObject();
            displayObject.gOwner = this;
        }

        internal virtual DisplayObject CreateDisplayObject() {
            return new DisplayObject();
        }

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

        /// <summary>
        /// This only stores the values, while FairyGUI's SetXY also moves the display object,
        /// updates gears and relations, and raises onPositionChanged.
        /// </summary>
        public void SetXY(float xv, float yv) {
            _x = xv;
            _y = yv;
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

        /// <summary>
        /// Negative sizes become 0 as in FairyGUI, but nothing is resized on the display object and
        /// no onSizeChanged is raised, unlike FairyGUI.
        /// </summary>
        public void SetSize(float wv, float hv) {
            _width = Math.Max(0, wv);
            _height = Math.Max(0, hv);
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

        /// <summary>The display gear of the view: shown only while this controller is on one of these pages.</summary>
        internal Controller gearController;
        internal string[] gearPages;

        /// <summary>Shown on the stage: visible, and its display gear's controller on one of its pages.</summary>
        internal bool internalVisible {
            get {
                return _visible && (gearController == null || Array.IndexOf(gearPages, gearController.selectedPage) >= 0);
            }
        }

        public bool touchable {
            get { return _touchable; }
            set { _touchable = value; }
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

        /// <summary>
        /// The empty body does nothing here, while FairyGUI marks the display object's batching
        /// state to be rebuilt.
        /// </summary>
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

        // ---- events ----

        public EventListener onClick { get { return _onClick ?? (_onClick = new EventListener(this, "onClick")); } }
        public EventListener onTouchBegin { get { return _onTouchBegin ?? (_onTouchBegin = new EventListener(this, "onTouchBegin")); } }
        public EventListener onAddedToStage { get { return _onAddedToStage ?? (_onAddedToStage = new EventListener(this, "onAddedToStage")); } }
        public EventListener onRemovedFromStage { get { return _onRemovedFromStage ?? (_onRemovedFromStage = new EventListener(this, "onRemovedFromStage")); } }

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

        /// <summary>
        /// The walk stops below GRoot, so global space here is GRoot space. In FairyGUI global
        /// means Stage space, which differs from GRoot space whenever the root is scaled for
        /// content scaling.
        /// </summary>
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

        public Vector2 LocalToRoot(Vector2 pt, GRoot r) {
            Vector2 g = LocalToGlobal(pt);
            return r != null ? r.GlobalToLocal(g) : g;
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
            GComponent r = parent ?? GRoot.inst;
            SetXY((int)((r.width - width) / 2), (int)((r.height - height) / 2));
        }

        // ---- tweens ----

        public GTweener TweenMove(Vector2 endValue, float duration) {
            return GTween.Start(new GTweener(this, TweenPropType.XY, xy, endValue, duration));
        }

        public GTweener TweenResize(Vector2 endValue, float duration) {
            return GTween.Start(new GTweener(this, TweenPropType.Size, size, endValue, duration));
        }

        public override string ToString() {
            return GetType().Name + "(" + StageDriver.DisplayName(this) + ")";
        }
    }
}
