// Stand-in for FairyGUI: the object kinds (button, label, text fields, loader, image, graph, group, movie clip, progress bar, slider, scroll bar, combo box).
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

namespace FairyGUI {
    public enum AutoSizeType {
        Both,
        Height
    }

    /// <summary>
    /// A component with an optional "title" text, "icon" loader and "button" controller (pages
    /// up/down).
    /// </summary>
    public class GButton : GComponent {
        public const string UP = "up";
        public const string DOWN = "down";

        protected GObject _titleObject;
        protected GObject _iconObject;
        protected Controller _buttonController;
        private string _title = string.Empty;
        private string _icon;
        private bool _selected;

        public string title {
            get { return _title; }
            set {
                _title = value ?? string.Empty;
                if (_titleObject != null) {
                    _titleObject.text = _title;
                }
            }
        }

        public override string text {
            get { return title; }
            set { title = value; }
        }

        public override string icon {
            get { return _icon; }
            set {
                _icon = value;
                if (_iconObject != null) {
                    _iconObject.icon = value;
                }
            }
        }

        public bool selected {
            get { return _selected; }
            // This stub toggles the state for every button, while FairyGUI ignores selected on a
            // button in common mode and only switches check and radio buttons.
            set {
                if (_selected == value) {
                    return;
                }
                _selected = value;
                SetState(_selected ? DOWN : UP);
            }
        }

        protected void SetState(string page) {
            if (_buttonController != null && _buttonController.HasPage(page)) {
                _buttonController.selectedPage = page;
            }
        }

        internal override void ConstructExtension(XElement e) {
            _buttonController = GetController("button");
            _titleObject = GetChild("title");
            _iconObject = GetChild("icon");
            if (_titleObject != null && !string.IsNullOrEmpty(_titleObject.text)) {
                _title = _titleObject.text;
            }
            if (_iconObject != null) {
                _icon = _iconObject.icon;
            }
        }
    }

    /// <summary>A component with a "title" text and an "icon" loader.</summary>
    public class GLabel : GComponent {
        protected GObject _titleObject;
        protected GObject _iconObject;
        private string _title = string.Empty;
        private string _icon;

        public string title {
            get { return _titleObject != null ? _titleObject.text : _title; }
            set {
                _title = value ?? string.Empty;
                if (_titleObject != null) {
                    _titleObject.text = _title;
                }
            }
        }

        public override string text {
            get { return title; }
            set { title = value; }
        }

        public override string icon {
            get { return _iconObject != null ? _iconObject.icon : _icon; }
            set {
                _icon = value;
                if (_iconObject != null) {
                    _iconObject.icon = value;
                }
            }
        }

        internal override void ConstructExtension(XElement e) {
            _titleObject = GetChild("title");
            _iconObject = GetChild("icon");
        }
    }

    /// <summary>A text field: the text and its layout settings (nothing is measured).</summary>
    public class GTextField : GObject {
        private string _text = string.Empty;

        public AutoSizeType autoSize = AutoSizeType.Both;

        /// <summary>
        /// The text is only stored, while FairyGUI also lays it out and, with autoSize, resizes the
        /// field to fit it.
        /// </summary>
        public override string text {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }
    }

    public class GRichTextField : GTextField {
    }

    /// <summary>An input text field; its events are those of inputTextField.</summary>
    public class GTextInput : GTextField {
        public int caretPosition;

        internal override DisplayObject CreateDisplayObject() {
            return new InputTextField();
        }

        public InputTextField inputTextField {
            get { return (InputTextField)displayObject; }
        }

        public EventListener onFocusOut {
            get { return inputTextField.onFocusOut; }
        }

        /// <summary>Gives the field the keyboard focus (StageDriver.Type may then type into it).</summary>
        public void RequestFocus() {
            StageDriver.focus = this;
        }
    }

    /// <summary>
    /// Shows the content at url: "ui://..." package items (kept as a url only: they carry no
    /// pixels here), anything else through LoadExternal (Resources by default, overridden by the
    /// game's loader).
    /// </summary>
    public class GLoader : GObject {
        private string _url;
        private NTexture _texture;
        private bool _external;

        public string url {
            get { return _url; }
            set {
                if (_url == value) {
                    return;
                }
                ClearContent();
                _url = value;
                LoadContent();
            }
        }

        public override string icon {
            get { return url; }
            set { url = value; }
        }

        public NTexture texture {
            get { return _texture; }
            set {
                url = null;
                _texture = value;
                _external = false;
            }
        }

        protected void LoadContent() {
            if (!string.IsNullOrEmpty(_url) && !_url.StartsWith("ui://", StringComparison.Ordinal)) {
                LoadExternal();
            }
        }

        protected virtual void LoadExternal() {
            Texture2D tex = Resources.Load(url, typeof(Texture2D)) as Texture2D;
            if (tex != null) {
                onExternalLoadSuccess(new NTexture(tex));
            } else {
                onExternalLoadFailed();
            }
        }

        protected virtual void FreeExternal(NTexture texture) {
        }

        protected void onExternalLoadSuccess(NTexture texture) {
            _texture = texture;
            _external = true;
        }

        protected void onExternalLoadFailed() {
            _texture = null;
            _external = false;
        }

        private void ClearContent() {
            if (_texture != null && _external) {
                FreeExternal(_texture);
            }
            _texture = null;
            _external = false;
        }

        internal override void DisposeContent() {
            ClearContent();
        }
    }

    public class GImage : GObject {
    }

    /// <summary>A shape, or the holder of a native object (GoWrapper); nothing is drawn.</summary>
    public class GGraph : GObject {
        /// <summary>
        /// The empty body ignores obj, while FairyGUI places the given display object inside the
        /// graph.
        /// </summary>
        public void SetNativeObject(DisplayObject obj) {
        }
    }

    public class GGroup : GObject {
    }

    /// <summary>
    /// A frame animation of 12 frames at 12 a second, advanced while on the stage and visible.
    /// SetPlaySettings(start, end, times, endAt): times 0 loops forever; otherwise after that many
    /// passes it stops at endAt and raises onPlayEnd.
    /// </summary>
    public class GMovieClip : GObject {
        /// <summary>
        /// Every clip has this fixed frame count and interval, while FairyGUI takes the frames and
        /// their delays from the package item.
        /// </summary>
        internal const int DefaultFrameCount = 12;
        internal const float DefaultInterval = 1f / 12f;

        private bool _playing = true;
        private int _frame;
        private int _start;
        private int _end = DefaultFrameCount - 1;
        private int _times;
        private int _endAt = DefaultFrameCount - 1;
        private bool _ended;
        private float _elapsed;
        private EventListener _onPlayEnd;

        public EventListener onPlayEnd {
            get { return _onPlayEnd ?? (_onPlayEnd = new EventListener(this, "onPlayEnd")); }
        }

        public bool playing {
            get { return _playing; }
            set { _playing = value; }
        }

        public int frame {
            get { return _frame; }
            set { _frame = Math.Max(0, Math.Min(value, DefaultFrameCount - 1)); }
        }

        public void SetPlaySettings(int start, int end, int times, int endAt) {
            _start = Math.Max(0, Math.Min(start, DefaultFrameCount - 1));
            _end = end < 0 || end > DefaultFrameCount - 1 ? DefaultFrameCount - 1 : end;
            _times = times;
            _endAt = endAt < 0 ? _end : Math.Min(endAt, DefaultFrameCount - 1);
            _ended = false;
            _elapsed = 0;
            frame = _start;
        }

        internal void Advance(float dt) {
            if (!_playing || _ended) {
                return;
            }
            _elapsed += dt;
            while (_elapsed >= DefaultInterval && !_ended) {
                _elapsed -= DefaultInterval;
                _frame++;
                if (_frame > _end) {
                    if (_times > 0) {
                        _times--;
                        if (_times == 0) {
                            _frame = _endAt;
                            _ended = true;
                            _onPlayEnd?.Call();
                            return;
                        }
                    }
                    _frame = _start;
                }
            }
        }
    }

    /// <summary>value between min and max; the "title" child shows the percentage.</summary>
    public class GProgressBar : GComponent {
        private double _max = 100;
        private double _value = 50;
        private GObject _titleObject;

        public double max {
            get { return _max; }
            set {
                _max = value;
                Update(_value);
            }
        }

        /// <summary>The target value (a running TweenValue only moves what is shown).</summary>
        public double value {
            get { return _value; }
            set {
                GTween.Kill(this, TweenPropType.Progress, false);
                _value = value;
                Update(_value);
            }
        }

        /// <summary>The value being shown.</summary>
        public double shownValue { get; private set; }

        public GTweener TweenValue(double value, float duration) {
            double old = shownValue;
            GTween.Kill(this, TweenPropType.Progress, false);
            _value = value;
            return GTween.Start(new GTweener(this, old, _value, duration));
        }

        public void Update(double newValue) {
            shownValue = newValue;
            // The title always shows a floored percentage, while FairyGUI formats it by titleType
            // (percent, value/max, value or max) and also resizes the bar's fill.
            if (_titleObject != null) {
                double percent = _max != 0 ? Math.Min(1, Math.Max(0, newValue / _max)) : 0;
                _titleObject.text = Math.Floor(percent * 100) + "%";
            }
        }

        internal override void ConstructExtension(XElement e) {
            _titleObject = GetChild("title");
            Update(_value);
        }
    }

    /// <summary>
    /// This slider keeps no value, min or max, unlike FairyGUI's GSlider.
    /// </summary>
    public class GSlider : GComponent {
    }

    public class GScrollBar : GComponent {
    }

    /// <summary>
    /// A drop-down: items (texts) and values; clicking it opens a popup list of the items (built
    /// by RenderDropdownList), clicking an item selects it and raises onChanged.
    /// </summary>
    public class GComboBox : GComponent {
        protected GList _list;
        private GComponent _dropdown;
        protected GObject _titleObject;
        private Controller _buttonController;
        private readonly List<string> _items = new List<string>();
        private readonly List<string> _values = new List<string>();
        private int _selectedIndex = -1;
        private bool _itemsUpdated = true;
        private string _title = string.Empty;
        private EventListener _onChanged;

        public GComboBox() {
            _dropdown = new GComponent();
            _dropdown.name = "dropdown";
            _list = new GList();
            _list.name = "list";
            _dropdown.AddChild(_list);
            _list.onClickItem.Add(ClickItem);
        }

        /// <summary>
        /// Uses the package's popup for the list when there is one: the component named by the
        /// optional dropdown attribute, else the one named after the combo box plus "Popup"; its
        /// child "list" holds the items.
        /// </summary>
        private void UsePackageDropdown(XElement e) {
            string url = (string)e.Attribute("dropdown");
            GObject popup = null;
            if (!string.IsNullOrEmpty(url)) {
                popup = UIPackage.CreateObjectFromURL(UIPackage.NormalizeURL(url));
            } else if (packageItem != null && packageItem.owner.GetItemByName(packageItem.name + "Popup") != null) {
                popup = packageItem.owner.CreateObject(packageItem.name + "Popup");
            }
            GList list = popup is GComponent c ? c.GetChild("list") as GList : null;
            if (list == null) {
                popup?.Dispose();
                return;
            }
            _dropdown.Dispose();
            _dropdown = (GComponent)popup;
            _dropdown.name = "dropdown";
            _list = list;
            _list.onClickItem.Add(ClickItem);
        }

        public EventListener onChanged {
            get { return _onChanged ?? (_onChanged = new EventListener(this, "onChanged")); }
        }

        public string title {
            get { return _title; }
            set {
                _title = value ?? string.Empty;
                if (_titleObject != null) {
                    _titleObject.text = _title;
                }
            }
        }

        public override string text {
            get { return title; }
            set { title = value; }
        }

        public string[] items {
            get { return _items.ToArray(); }
            set {
                _items.Clear();
                if (value != null) {
                    _items.AddRange(value);
                }
                if (_items.Count > 0) {
                    if (_selectedIndex >= _items.Count) {
                        _selectedIndex = _items.Count - 1;
                    } else if (_selectedIndex == -1) {
                        _selectedIndex = 0;
                    }
                    title = _items[_selectedIndex];
                } else {
                    title = string.Empty;
                    _selectedIndex = -1;
                }
                _itemsUpdated = true;
            }
        }

        public string[] values {
            get { return _values.ToArray(); }
            set {
                _values.Clear();
                if (value != null) {
                    _values.AddRange(value);
                }
            }
        }

        public int selectedIndex {
            get { return _selectedIndex; }
            set {
                if (_selectedIndex == value) {
                    return;
                }
                _selectedIndex = value;
                if (_selectedIndex >= 0 && _selectedIndex < _items.Count) {
                    title = _items[_selectedIndex];
                } else {
                    title = string.Empty;
                }
            }
        }

        /// <summary>The selected item's value (setting selects the item that has it).</summary>
        public string value {
            get { return _selectedIndex >= 0 && _selectedIndex < _values.Count ? _values[_selectedIndex] : null; }
            set {
                int index = _values.IndexOf(value);
                if (index == -1 && value == null) {
                    index = _values.IndexOf(string.Empty);
                }
                if (index == -1 && _items.Count > 0) {
                    index = 0;
                }
                selectedIndex = index;
            }
        }

        /// <summary>Fills the popup list: one item per entry, titled by the item, named by its value.</summary>
        protected virtual void RenderDropdownList() {
            _list.RemoveChildrenToPool();
            for (int i = 0; i < _items.Count; i++) {
                GObject item = _list.AddItemFromPool();
                item.text = _items[i];
                item.name = i < _values.Count ? _values[i] : string.Empty;
            }
        }

        internal void ShowDropdown() {
            if (_itemsUpdated) {
                _itemsUpdated = false;
                RenderDropdownList();
            }
            _dropdown.width = width;
            root.ShowPopup(_dropdown, this);
            if (_dropdown.parent != null) {
                SetState(GButton.DOWN);
            }
        }

        internal void PopupClosed() {
            SetState(GButton.UP);
        }

        private void SetState(string page) {
            if (_buttonController != null && _buttonController.HasPage(page)) {
                _buttonController.selectedPage = page;
            }
        }

        private void ClickItem(EventContext context) {
            if (_dropdown.parent is GRoot r) {
                r.HidePopup(_dropdown);
            }
            _selectedIndex = int.MinValue;
            selectedIndex = _list.GetChildIndex((GObject)context.data);
            onChanged.Call();
        }

        internal override void ConstructExtension(XElement e) {
            _buttonController = GetController("button");
            _titleObject = GetChild("title");
            UsePackageDropdown(e);
            UIPackage.ReadComboItems(this, e);
        }

        internal override void BeforeBubble(string type, EventContext context) {
            if (type == "onClick") {
                if (_dropdown.parent != null) {
                    root.HidePopup(_dropdown);
                } else {
                    ShowDropdown();
                }
            }
            base.BeforeBubble(type, context);
        }

        internal override void DisposeContent() {
            if (_dropdown.parent != null) {
                _dropdown.RemoveFromParent();
            }
            _dropdown.Dispose();
            base.DisposeContent();
        }
    }
}
