// Stand-in for FairyGUI: the display objects behind GObjects (DisplayObject, Container, NGraphics, NTexture, InputTextField, GoWrapper); nothing is rendered.
using UnityEngine;

namespace FairyGUI {
    /// <summary>
    /// The display side of a GObject. Its size is the owner's; its transform is a GameObject made
    /// on first use.
    /// </summary>
    public class DisplayObject : EventDispatcher {
        private Transform _cachedTransform;
        private NGraphics _paintingGraphics;
        private int _paintingRequests;

        public GObject gOwner { get; internal set; }
        public bool isDisposed { get; private set; }

        public Transform cachedTransform {
            get {
                if (_cachedTransform == null) {
                    string n = gOwner != null ? StageDriver.DisplayName(gOwner) : null;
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

        /// <summary>The graphics painted into while in painting mode (its texture is a RenderTexture).</summary>
        public NGraphics paintingGraphics {
            get { return _paintingGraphics; }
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
        private EventListener _onSubmit;
        private EventListener _onFocusOut;

        public EventListener onSubmit {
            get { return _onSubmit ?? (_onSubmit = new EventListener(this, "onSubmit")); }
        }

        public EventListener onFocusOut {
            get { return _onFocusOut ?? (_onFocusOut = new EventListener(this, "onFocusOut")); }
        }
    }

    /// <summary>Would show a GameObject (a Spine skeleton, particles...) inside a GGraph; nothing is shown.</summary>
    public class GoWrapper : DisplayObject {
        public GoWrapper(GameObject go) {
        }
    }

    /// <summary>Mesh data of a display object; only the texture is kept.</summary>
    public class NGraphics {
        /// <summary>The sorting layer name that UI graphics use by default.</summary>
        public static string sortingLayer = "Default";

        public NTexture texture;
    }

    /// <summary>A texture as FairyGUI holds it.</summary>
    public class NTexture {
        public Texture nativeTexture { get; private set; }

        public NTexture(Texture texture) {
            nativeTexture = texture;
        }

        public int height {
            get { return nativeTexture != null ? nativeTexture.height : 0; }
        }
    }

    public struct Margin {
    }
}
