// Stand-in for FairyGUI: GRoot (the stage's root, windows, modal layer, popups), Window, UIPanel and IUISource.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI {
    /// <summary>
    /// Imitates FairyGUI's root, windows and panels: windows and popups are children of one GRoot,
    /// whose modal layer is re-placed when a window is shown, hidden, brought to front or changes
    /// modal.
    /// </summary>
    public delegate void UILoadCallback();

    /// <summary>What a window loads (packages) before its first OnInit.</summary>
    public interface IUISource {
        bool loaded { get; }
        void Load(UILoadCallback callback);
    }

    /// <summary>
    /// The root of the UI, 750 x 1334: its children are the windows, the panels' contents, popups
    /// and whatever the game adds. A modal layer sits just below the topmost modal window.
    /// </summary>
    public class GRoot : GComponent {
        private static GRoot _inst;

        private GGraph _modalLayer;
        private readonly List<GObject> _popups = new List<GObject>();
        private readonly Dictionary<GObject, GObject> _popupTargets = new Dictionary<GObject, GObject>();
        private bool _adjusting;

        public static GRoot inst {
            get {
                if (_inst == null) {
                    _inst = new GRoot();
                }
                FrameDriver.Ensure();
                return _inst;
            }
        }

        /// <summary>The root if one was made (does not make one).</summary>
        internal static GRoot current {
            get { return _inst; }
        }

        public GRoot() {
            name = "GRoot";
            // The size is fixed at 750 x 1334 in this stub, while FairyGUI sizes GRoot to the
            // screen divided by its content scale factor.
            SetSize(750, 1334);
        }

        public bool soundEnabled { get; private set; } = true;

        public void EnableSound() {
            soundEnabled = true;
        }

        public void DisableSound() {
            soundEnabled = false;
        }

        public GGraph modalLayer {
            get {
                if (_modalLayer == null) {
                    _modalLayer = new GGraph();
                    _modalLayer.name = "modalLayer";
                    _modalLayer.SetSize(width, height);
                }
                return _modalLayer;
            }
        }

        public bool hasModalWindow {
            get { return _modalLayer != null && _modalLayer.parent != null; }
        }

        public void ShowWindow(Window win) {
            AddChild(win);
            AdjustModalLayer();
        }

        public void HideWindowImmediately(Window win, bool dispose) {
            if (win.parent == this) {
                RemoveChild(win, dispose);
            } else if (dispose) {
                win.Dispose();
            }
            AdjustModalLayer();
        }

        /// <summary>Moves the window above the other windows (a non-modal one stays below the modal layer).</summary>
        public void BringToFront(Window win) {
            int i = _modalLayer != null && _modalLayer.parent == this && !win.modal ? GetChildIndex(_modalLayer) - 1 : numChildren - 1;
            for (; i >= 0; i--) {
                GObject g = GetChildAt(i);
                if (g == win) {
                    return;
                }
                if (g is Window) {
                    break;
                }
            }
            if (i >= 0) {
                SetChildIndex(win, i);
                AdjustModalLayer();
            }
        }

        public Window GetTopWindow() {
            for (int i = numChildren - 1; i >= 0; i--) {
                if (GetChildAt(i) is Window w) {
                    return w;
                }
            }
            return null;
        }

        /// <summary>Puts the modal layer just below the topmost modal window, or removes it.</summary>
        public void AdjustModalLayer() {
            if (_adjusting) {
                return;
            }
            _adjusting = true;
            try {
                for (int i = numChildren - 1; i >= 0; i--) {
                    if (GetChildAt(i) is Window w && w.modal) {
                        GGraph layer = modalLayer;
                        layer.SetSize(width, height);
                        if (layer.parent == null) {
                            AddChildAt(layer, i);
                        } else {
                            int old = GetChildIndex(layer);
                            SetChildIndex(layer, old < i ? i - 1 : i);
                        }
                        return;
                    }
                }
                if (_modalLayer != null && _modalLayer.parent != null) {
                    RemoveChild(_modalLayer);
                }
            } finally {
                _adjusting = false;
            }
        }

        // ---- popups ----

        /// <summary>Adds the popup on top, below target when given; a touch outside closes it.</summary>
        public void ShowPopup(GObject popup, GObject target) {
            if (_popups.Contains(popup)) {
                ClosePopup(popup);
            }
            AddChild(popup);
            _popups.Add(popup);
            _popupTargets[popup] = target;
            if (target != null) {
                // The popup always goes just below the target here; FairyGUI also moves it above
                // the target or sideways when it would leave the root.
                Vector2 pos = target.LocalToGlobal(new Vector2(0, target.height));
                popup.SetXY(pos.x, pos.y);
            } else {
                popup.Center();
            }
        }

        /// <summary>Closes that popup (every popup when null).</summary>
        public void HidePopup(GObject popup) {
            if (popup != null) {
                if (_popups.Contains(popup)) {
                    ClosePopup(popup);
                }
            } else {
                foreach (GObject p in _popups.ToArray()) {
                    ClosePopup(p);
                }
            }
        }

        public bool hasAnyPopup {
            get { return _popups.Count > 0; }
        }

        internal bool IsInPopup(GObject obj) {
            foreach (GObject p in _popups) {
                if (p == obj || (p is GComponent c && c.IsAncestorOf(obj))) {
                    return true;
                }
            }
            return false;
        }

        private void ClosePopup(GObject popup) {
            _popups.Remove(popup);
            GObject target;
            _popupTargets.TryGetValue(popup, out target);
            _popupTargets.Remove(popup);
            if (popup.parent == this) {
                RemoveChild(popup);
            }
            if (target is GComboBox combo) {
                combo.PopupClosed();
            }
        }

        internal override void ChildRemoved(GObject child) {
            if (_popups.Contains(child)) {
                ClosePopup(child);
            }
            if (child is Window) {
                AdjustModalLayer();
            }
        }
    }

    /// <summary>
    /// A window on GRoot holding a contentPane. The first Show loads its UI sources, then OnInit,
    /// then DoShowAnimation (which calls OnShown); Hide runs DoHideAnimation (which hides at once).
    /// </summary>
    public class Window : GComponent {
        private GComponent _contentPane;
        private readonly List<IUISource> _uiSources = new List<IUISource>();
        private bool _inited;
        private bool _loading;
        private bool _inLoadLoop;
        private bool _modal;

        public GComponent contentPane {
            get { return _contentPane; }
            set {
                if (_contentPane == value) {
                    return;
                }
                if (_contentPane != null) {
                    RemoveChild(_contentPane);
                }
                _contentPane = value;
                if (_contentPane != null) {
                    AddChild(_contentPane);
                    SetSize(_contentPane.width, _contentPane.height);
                }
            }
        }

        public void AddUISource(IUISource source) {
            _uiSources.Add(source);
        }

        public bool modal {
            get { return _modal; }
            set {
                _modal = value;
                if (parent is GRoot r) {
                    r.AdjustModalLayer();
                }
            }
        }

        public bool isShowing {
            get { return parent != null; }
        }

        public bool isTop {
            get { return parent != null && parent.GetChildIndex(this) == parent.numChildren - 1; }
        }

        public void Show() {
            GRoot.inst.ShowWindow(this);
        }

        public void Hide() {
            if (isShowing) {
                DoHideAnimation();
            }
        }

        public void HideImmediately() {
            root.HideWindowImmediately(this, false);
        }

        /// <summary>Loads the UI sources (once), then OnInit.</summary>
        public void Init() {
            if (_inited || _loading) {
                return;
            }
            _inLoadLoop = true;
            try {
                foreach (IUISource source in _uiSources.ToArray()) {
                    if (!source.loaded) {
                        source.Load(UILoadComplete);
                    }
                }
            } finally {
                _inLoadLoop = false;
            }
            if (AllLoaded()) {
                InitNow();
            } else {
                _loading = true;
            }
        }

        private bool AllLoaded() {
            foreach (IUISource source in _uiSources) {
                if (!source.loaded) {
                    return false;
                }
            }
            return true;
        }

        private void UILoadComplete() {
            if (_inited || _inLoadLoop || !_loading) {
                return;
            }
            if (AllLoaded()) {
                _loading = false;
                InitNow();
            }
        }

        private void InitNow() {
            _inited = true;
            OnInit();
            if (isShowing) {
                DoShowAnimation();
            }
        }

        internal override void StageChanged(bool added) {
            if (added) {
                if (!_inited) {
                    Init();
                } else {
                    DoShowAnimation();
                }
            } else {
                OnHide();
            }
        }

        protected virtual void OnInit() {
        }

        protected virtual void OnShown() {
        }

        protected virtual void OnHide() {
        }

        protected virtual void DoShowAnimation() {
            OnShown();
        }

        protected virtual void DoHideAnimation() {
            HideImmediately();
        }
    }

    /// <summary>
    /// A component on a GameObject that shows a package component: CreateUI makes it and puts it
    /// at the bottom of GRoot; OnDestroy disposes it.
    /// </summary>
    public class UIPanel : MonoBehaviour {
        public string packageName;
        public string componentName;

        private GComponent _ui;
        private bool _created;

        public void CreateUI() {
            if (_ui != null) {
                _ui.Dispose();
                _ui = null;
            }
            CreateUINow();
        }

        private void CreateUINow() {
            _created = true;
            if (string.IsNullOrEmpty(packageName) || string.IsNullOrEmpty(componentName)) {
                return;
            }
            _ui = UIPackage.CreateObject(packageName, componentName) as GComponent;
            if (_ui == null) {
                Debug.LogError("FairyGUI: UIPanel cannot create " + packageName + "/" + componentName);
                return;
            }
            // The UI is added to GRoot here, while FairyGUI's UIPanel puts its UI in its own
            // container tied to the panel's GameObject rather than in GRoot.
            GRoot.inst.AddChildAt(_ui, 0);
        }

        private void Start() {
            if (!_created) {
                CreateUINow();
            }
        }

        private void OnDestroy() {
            if (_ui != null) {
                GComponent u = _ui;
                _ui = null;
                u.Dispose();
            }
        }
    }
}
