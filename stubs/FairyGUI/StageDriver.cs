// Stand-in for FairyGUI: the stage as the host and the tests drive it (StageDriver: Dump, Find, Click, Type, Swipe).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace FairyGUI {
    /// <summary>Stage-wide touch listeners (a swipe gesture follows the finger through them).</summary>
    internal sealed class StageEvents : EventDispatcher {
        private EventListener _onTouchMove;
        private EventListener _onTouchEnd;

        public EventListener onTouchMove {
            get { return _onTouchMove ?? (_onTouchMove = new EventListener(this, "onTouchMove")); }
        }

        public EventListener onTouchEnd {
            get { return _onTouchEnd ?? (_onTouchEnd = new EventListener(this, "onTouchEnd")); }
        }
    }

    /// <summary>
    /// What a player does to the UI and sees of it: the visible tree as text, objects found by
    /// path, clicks, typing and swipes, with touchable/visible/modal rules applied.
    /// </summary>
    public static class StageDriver {
        internal static readonly StageEvents stage = new StageEvents();
        internal static GTextInput focus;

        /// <summary>
        /// The visible tree below GRoot, one object a line, two spaces of indent a level:
        /// <c>name [Kind] text="..." title="..." url="..." value=N/MAX ctrl:name=page alpha=0</c>
        /// (only the fields that are set). Hidden objects and their children are left out. The
        /// labels drawn by OnGUI in the last frame follow, one a line: <c>GUI [Label] text="..."</c>.
        /// </summary>
        public static string Dump() {
            var sb = new StringBuilder();
            GRoot r = GRoot.current;
            if (r != null) {
                foreach (GObject child in r.GetChildren()) {
                    DumpObject(child, 0, sb);
                }
            }
            foreach (string label in GUI.lastLabels) {
                sb.Append("GUI [Label] text=").Append(Quote(label)).Append('\n');
            }
            return sb.ToString();
        }

        private static void DumpObject(GObject o, int depth, StringBuilder sb) {
            if (!o.internalVisible) {
                return;
            }
            sb.Append(' ', depth * 2).Append(DisplayName(o)).Append(" [").Append(Kind(o)).Append(']');
            if (o is GTextField tf && !string.IsNullOrEmpty(tf.text)) {
                sb.Append(" text=").Append(Quote(tf.text));
            }
            string title = o is GButton b ? b.title : o is GLabel l ? l.title : o is GComboBox c ? c.title : null;
            if (!string.IsNullOrEmpty(title)) {
                sb.Append(" title=").Append(Quote(title));
            }
            if (o is GLoader ld && !string.IsNullOrEmpty(ld.url)) {
                sb.Append(" url=").Append(Quote(ld.url));
            }
            if (o is GProgressBar pb) {
                sb.Append(" value=").Append(Num(pb.shownValue)).Append('/').Append(Num(pb.max));
            }
            if (o is GComponent com) {
                foreach (Controller ctrl in com.controllers) {
                    sb.Append(" ctrl:").Append(ctrl.name).Append('=').Append(ctrl.selectedPage ?? ctrl.selectedIndex.ToString(CultureInfo.InvariantCulture));
                }
            }
            if (o.alpha <= 0) {
                sb.Append(" alpha=0");
            }
            sb.Append('\n');
            if (o is GComponent parent) {
                foreach (GObject child in parent.GetChildren()) {
                    DumpObject(child, depth + 1, sb);
                }
            }
        }

        /// <summary>
        /// The object at a path of names below GRoot separated by '/'. A segment may be a child's
        /// index (list items are named by their index when they have no name). Among children of
        /// the same name a visible one is preferred. Null when nothing matches.
        /// </summary>
        public static GObject Find(string path) {
            GRoot r = GRoot.current;
            if (r == null || string.IsNullOrEmpty(path)) {
                return null;
            }
            GObject found = null;
            GComponent cur = r;
            foreach (string seg in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)) {
                if (cur == null) {
                    return null;
                }
                found = FindChild(cur, seg);
                if (found == null) {
                    return null;
                }
                cur = found as GComponent;
            }
            return found;
        }

        private static GObject FindChild(GComponent parent, string seg) {
            GObject first = null;
            foreach (GObject child in parent.GetChildren()) {
                if (DisplayName(child) == seg) {
                    if (child.internalVisible) {
                        return child;
                    }
                    if (first == null) {
                        first = child;
                    }
                }
            }
            if (first != null) {
                return first;
            }
            int index;
            if (int.TryParse(seg, NumberStyles.Integer, CultureInfo.InvariantCulture, out index) && index >= 0 && index < parent.numChildren) {
                return parent.GetChildAt(index);
            }
            return null;
        }

        /// <summary>The path Find takes to reach the object.</summary>
        public static string PathOf(GObject obj) {
            var parts = new List<string>();
            for (GObject o = obj; o != null && !(o is GRoot); o = o.parent) {
                parts.Insert(0, DisplayName(o));
            }
            return string.Join("/", parts);
        }

        /// <summary>
        /// A tap: touch begin, touch end and click on the object (capture then bubble). Nothing
        /// happens when it or an ancestor is hidden or not touchable; below a modal window the tap
        /// lands on the modal layer. A tap outside open popups closes them first.
        /// </summary>
        public static void Click(GObject obj) {
            GObject target = TouchTarget(obj, "click", false);
            if (target == null) {
                return;
            }
            Vector2 p = target.LocalToGlobal(new Vector2(target.width / 2, target.height / 2));
            Touch(target, p, p, 0);
        }

        /// <summary>
        /// A finger down at (x1, y1), moved in steps, lifted at (x2, y2) (stage coordinates), on
        /// the object: touch begin, moves, touch end (a click only when it did not move).
        /// </summary>
        public static void Swipe(GObject obj, float x1, float y1, float x2, float y2) {
            GObject target = TouchTarget(obj, "swipe", false);
            if (target == null) {
                return;
            }
            Touch(target, new Vector2(x1, y1), new Vector2(x2, y2), 5);
        }

        /// <summary>Types into a text input: the text is set, then onSubmit, onFocusOut.</summary>
        public static void Type(GObject obj, string text) {
            GTextInput input = obj as GTextInput;
            if (input == null) {
                Debug.Log("StageDriver: type into " + (obj != null ? PathOf(obj) : "null") + " ignored: not a text input");
                return;
            }
            GObject target = TouchTarget(obj, "type", focus == input);
            if (target != input) {
                return;
            }
            InputEvent previous = EventDispatcher.currentInputEvent;
            EventDispatcher.currentInputEvent = new InputEvent();
            try {
                input.text = text ?? string.Empty;
                input.caretPosition = input.text.Length;
                input.inputTextField.onSubmit.Call();
                if (focus == input) {
                    focus = null;
                }
                input.onFocusOut.Call();
            } finally {
                EventDispatcher.currentInputEvent = previous;
            }
        }

        /// <summary>The object the touch really lands on, or null (and a log line) when it cannot be touched.</summary>
        private static GObject TouchTarget(GObject obj, string action, bool focused) {
            if (obj == null) {
                throw new ArgumentNullException(nameof(obj));
            }
            string why = null;
            if (obj.isDisposed) {
                why = "it is disposed";
            } else if (!obj.onStage) {
                why = "it is not on the stage";
            } else {
                for (GObject o = obj; o != null && !(o is GRoot); o = o.parent) {
                    if (!o.internalVisible) {
                        why = PathOf(o) + " is hidden";
                        break;
                    }
                    if (!o.touchable && !(focused && o == obj)) {
                        why = PathOf(o) + " is not touchable";
                        break;
                    }
                }
            }
            if (why != null) {
                Debug.Log("StageDriver: " + action + " on " + PathOf(obj) + " ignored: " + why);
                return null;
            }
            GRoot r = GRoot.inst;
            if (r.hasAnyPopup && !r.IsInPopup(obj)) {
                r.HidePopup(null);
            }
            if (r.hasModalWindow) {
                GObject top = obj;
                while (top.parent != null && !(top.parent is GRoot)) {
                    top = top.parent;
                }
                if (top != r.modalLayer && r.GetChildIndex(top) < r.GetChildIndex(r.modalLayer)) {
                    Debug.Log("StageDriver: " + action + " on " + PathOf(obj) + " landed on the modal layer of a window above it");
                    return r.modalLayer;
                }
            }
            return obj;
        }

        private static void Touch(GObject target, Vector2 from, Vector2 to, int steps) {
            InputEvent previous = EventDispatcher.currentInputEvent;
            try {
                GRoot r = GRoot.inst;
                GObject top = target;
                while (top.parent != null && !(top.parent is GRoot)) {
                    top = top.parent;
                }
                if (top is Window win && !win.isTop && top.parent == r) {
                    r.BringToFront(win);
                }

                EventDispatcher.currentInputEvent = NewInput(from);
                target.Bubble("onTouchBegin");

                for (int k = 1; k <= steps; k++) {
                    EventDispatcher.currentInputEvent = NewInput(from + (to - from) * ((float)k / steps));
                    stage.DispatchEvent("onTouchMove", null);
                }

                EventDispatcher.currentInputEvent = NewInput(to);
                if (!target.isDisposed && target.onStage) {
                    target.Bubble("onTouchEnd");
                }
                stage.DispatchEvent("onTouchEnd", null);

                float moved = Math.Max(Math.Abs(to.x - from.x), Math.Abs(to.y - from.y));
                if (moved <= UIConfig.clickDragSensitivity && !target.isDisposed && target.onStage) {
                    target.Bubble("onClick");
                }
            } finally {
                EventDispatcher.currentInputEvent = previous;
            }
        }

        private static InputEvent NewInput(Vector2 p) {
            var evt = new InputEvent();
            evt.x = p.x;
            evt.y = p.y;
            return evt;
        }

        /// <summary>The name a path uses: the object's name, else its list index, window class or component name.</summary>
        internal static string DisplayName(GObject o) {
            if (!string.IsNullOrEmpty(o.name)) {
                return o.name;
            }
            if (o.parent is GList list) {
                return list.GetChildIndex(o).ToString(CultureInfo.InvariantCulture);
            }
            if (!(o is Window) && o.packageItem != null) {
                return o.packageItem.name;
            }
            string n = o.GetType().Name;
            int tick = n.IndexOf('`');
            return tick >= 0 ? n.Substring(0, tick) : n;
        }

        private static string Kind(GObject o) {
            if (o is Window) return "Window";
            if (o is GComboBox) return "ComboBox";
            if (o is GButton) return "Button";
            if (o is GLabel) return "Label";
            if (o is GProgressBar) return "ProgressBar";
            if (o is GSlider) return "Slider";
            if (o is GScrollBar) return "ScrollBar";
            if (o is GList) return "List";
            if (o is GComponent) return "Component";
            if (o is GTextInput) return "Input";
            if (o is GRichTextField) return "RichText";
            if (o is GTextField) return "Text";
            if (o is GLoader) return "Loader";
            if (o is GImage) return "Image";
            if (o is GGraph) return "Graph";
            if (o is GGroup) return "Group";
            if (o is GMovieClip) return "MovieClip";
            return "Object";
        }

        private static string Quote(string s) {
            return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"";
        }

        private static string Num(double v) {
            return v.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }
}
