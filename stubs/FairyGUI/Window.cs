// Stand-in for FairyGUI: GRoot (the stage's root, windows, modal layer, popups), Window, UIPanel and IUISource.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI {
    public delegate void UILoadCallback();

    /// <summary>What a window loads (packages) before its first OnInit.</summary>
    public interface IUISource {
        string fileName { get; set; }
        bool loaded { get; }
        void Load(UILoadCallback callback);
    }

    public enum PopupDirection {
        Auto,
        Up,
        Down
    }

    /// <summary>
    /// The root of the UI, 750 x 1334: its children are the windows, the panels' contents, popups
    /// and whatever the game adds. A modal layer sits just below the topmost modal window.
    /// </summary>
    public class GRoot : GComponent {
        private static GRoot _inst;

        public static float contentScaleFactor = 1;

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

        internal static void ResetRoot() {
            GRoot r = _inst;
            _inst = null;
            if (r != null) {
                r.Dispose();
            }
        }

        public GRoot() {
            name = "GRoot";
            SetSize(750, 1334);
        }

        public bool soundEnabled { get; private set; } = true;
        public float soundVolume = 1;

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
                    _modalLayer.DrawRect(width, height, 0, new Color(0, 0, 0, 0), UIConfig.modalLayerColor);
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

        public void HideWindow(Window win) {
            win.Hide();
        }

        public void HideWindowImmediately(Window win) {
            HideWindowImmediately(win, false);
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

        public void CloseAllWindows() {
            foreach (GObject g in GetChildren()) {
                if (g is Window w) {
                    HideWindowImmediately(w, false);
                }
            }
        }

        public void CloseAllExceptModals() {
            foreach (GObject g in GetChildren()) {
                if (g is Window w && !w.modal) {
                    HideWindowImmediately(w, false);
                }
            }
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

        public void ShowPopup(GObject popup) {
            ShowPopup(popup, null, PopupDirection.Auto);
        }

        public void ShowPopup(GObject popup, GObject target) {
            ShowPopup(popup, target, PopupDirection.Auto);
        }

        /// <summary>Adds the popup on top, below target when given; a touch outside closes it.</summary>
        public void ShowPopup(GObject popup, GObject target, PopupDirection dir) {
            if (_popups.Contains(popup)) {
                ClosePopup(popup);
            }
            AddChild(popup);
            _popups.Add(popup);
            _popupTargets[popup] = target;
            if (target != null) {
                Vector2 pos = target.LocalToGlobal(new Vector2(0, target.height));
                popup.SetXY(pos.x, pos.y);
            } else {
                popup.Center();
            }
        }

        public void TogglePopup(GObject popup) {
            TogglePopup(popup, null);
        }

        public void TogglePopup(GObject popup, GObject target) {
            if (_popups.Contains(popup)) {
                HidePopup(popup);
            } else {
                ShowPopup(popup, target);
            }
        }

        public void HidePopup() {
            HidePopup(null);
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
        private GComponent _frame;
        private readonly List<IUISource> _uiSources = new List<IUISource>();
        private bool _inited;
        private bool _loading;
        private bool _inLoadLoop;
        private bool _modal;

        public GObject closeButton;
        public GObject dragArea;
        public GObject contentArea;
        public bool bringToFontOnClick = UIConfig.bringWindowToFrontOnClick;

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
                _frame = null;
                if (_contentPane != null) {
                    AddChild(_contentPane);
                    SetSize(_contentPane.width, _contentPane.height);
                    _frame = _contentPane.GetChild("frame") as GComponent;
                    if (_frame != null) {
                        closeButton = _frame.GetChild("closeButton");
                        dragArea = _frame.GetChild("dragArea");
                        contentArea = _frame.GetChild("contentArea");
                    }
                }
            }
        }

        public GComponent frame {
            get { return _frame; }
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

        public void ShowOn(GRoot r) {
            r.ShowWindow(this);
        }

        public void Hide() {
            if (isShowing) {
                DoHideAnimation();
            }
        }

        public void HideImmediately() {
            root.HideWindowImmediately(this);
        }

        public void CenterOn(GRoot r, bool restraint) {
            SetXY((int)((r.width - width) / 2), (int)((r.height - height) / 2));
        }

        public void ToggleStatus() {
            if (isTop) {
                HideImmediately();
            } else {
                Show();
            }
        }

        public void BringToFront() {
            root.BringToFront(this);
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

        public GComponent ui {
            get {
                if (!_created) {
                    CreateUINow();
                }
                return _ui;
            }
        }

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
