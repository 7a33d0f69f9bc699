// Stand-in for FairyGUI: the display objects behind GObjects (DisplayObject, Container, NGraphics, NTexture, InputTextField, GoWrapper); nothing is rendered.
using UnityEngine;

namespace FairyGUI {
    /// <summary>
    /// The display side of a GObject. Its size is the owner's; its transform is a GameObject made
    /// on first use.
    /// </summary>
    public class DisplayObject : EventDispatcher {
        private Transform _cachedTransform;
        private NGraphics _graphics;
        private NGraphics _paintingGraphics;
        private int _paintingRequests;

        public GObject gOwner { get; internal set; }
        public string name;
        public bool isDisposed { get; private set; }

        public Transform cachedTransform {
            get {
                if (_cachedTransform == null) {
                    string n = gOwner != null ? StageDriver.DisplayName(gOwner) : name;
                    _cachedTransform = new GameObject(string.IsNullOrEmpty(n) ? "DisplayObject" : n).transform;
                }
                return _cachedTransform;
            }
        }

        public float width {
            get { return gOwner != null ? gOwner.width : 0; }
        }

        public float height {
            get { return gOwner != null ? gOwner.height : 0; }
        }

        public NGraphics graphics {
            get { return _graphics ?? (_graphics = new NGraphics()); }
        }

        /// <summary>The graphics painted into while in painting mode (its texture is a RenderTexture).</summary>
        public NGraphics paintingGraphics {
            get { return _paintingGraphics; }
        }

        public void EnterPaintingMode() {
            EnterPaintingMode(1, null);
        }

        public void EnterPaintingMode(int requestorId, Margin? extend) {
            _paintingRequests |= requestorId;
            if (_paintingGraphics == null) {
                _paintingGraphics = new NGraphics();
            }
            int w = Mathf.Max(1, (int)width);
            int h = Mathf.Max(1, (int)height);
            _paintingGraphics.texture = new NTexture(new RenderTexture(w, h, 24));
        }

        public void LeavePaintingMode(int requestorId) {
            _paintingRequests &= ~requestorId;
            if (_paintingRequests == 0 && _paintingGraphics != null) {
                _paintingGraphics.texture = null;
            }
        }

        public void Dispose() {
            isDisposed = true;
            RemoveEventListeners();
        }
    }

    /// <summary>The display object of a GComponent.</summary>
    public class Container : DisplayObject {
    }

    /// <summary>The edit field of a GTextInput: it carries the input events.</summary>
    public class InputTextField : DisplayObject {
        private EventListener _onChanged;
        private EventListener _onSubmit;
        private EventListener _onFocusIn;
        private EventListener _onFocusOut;

        public EventListener onChanged {
            get { return _onChanged ?? (_onChanged = new EventListener(this, "onChanged")); }
        }

        public EventListener onSubmit {
            get { return _onSubmit ?? (_onSubmit = new EventListener(this, "onSubmit")); }
        }

        public EventListener onFocusIn {
            get { return _onFocusIn ?? (_onFocusIn = new EventListener(this, "onFocusIn")); }
        }

        public EventListener onFocusOut {
            get { return _onFocusOut ?? (_onFocusOut = new EventListener(this, "onFocusOut")); }
        }

        public string text {
            get { return gOwner != null ? gOwner.text : null; }
            set {
                if (gOwner != null) {
                    gOwner.text = value;
                }
            }
        }
    }

    /// <summary>Holds a GameObject (a Spine skeleton, particles...) shown inside a GGraph.</summary>
    public class GoWrapper : DisplayObject {
        public GameObject wrapTarget { get; private set; }

        public GoWrapper() {
        }

        public GoWrapper(GameObject go) {
            wrapTarget = go;
        }

        public void SetWrapTarget(GameObject target, bool cloneMaterial) {
            wrapTarget = target;
        }
    }

    /// <summary>Mesh data of a display object; only the texture and the sorting layer are kept.</summary>
    public class NGraphics {
        /// <summary>The sorting layer name that UI graphics use by default.</summary>
        public static string sortingLayer = "Default";

        public NTexture texture;
        public string sortingLayerName = sortingLayer;
        public int sortingOrder;
    }

    /// <summary>A texture as FairyGUI holds it.</summary>
    public class NTexture {
        public Texture nativeTexture { get; private set; }

        public NTexture(Texture texture) {
            nativeTexture = texture;
        }

        public int width {
            get { return nativeTexture != null ? nativeTexture.width : 0; }
        }

        public int height {
            get { return nativeTexture != null ? nativeTexture.height : 0; }
        }
    }

    public struct Margin {
        public int left;
        public int right;
        public int top;
        public int bottom;
    }

    /// <summary>A sound as FairyGUI holds it (UIConfig.buttonSound).</summary>
    public class NAudioClip {
        public Object nativeClip;

        public NAudioClip(Object clip) {
            nativeClip = clip;
        }
    }
}
