// Stand-in for FairyGUI: UIPackage (the XML views under Resources/UI), PackageItem, UIObjectFactory and UIConfig.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace FairyGUI {
    /// <summary>A component of a package: its id, name, extension kind, size and view element.</summary>
    public class PackageItem {
        public UIPackage owner;
        public string id;
        public string name;
        public int width;
        public int height;
        internal string extension;
        internal XElement xml;
    }

    /// <summary>
    /// A package of views read from Resources/UI/&lt;name&gt;.xml: its id (8 characters) and its
    /// components. A component's url is ui:// + package id + item id.
    /// </summary>
    public class UIPackage {
        private static readonly List<UIPackage> _packages = new List<UIPackage>();

        private readonly List<PackageItem> _items = new List<PackageItem>();

        public string id { get; private set; }
        public string name { get; private set; }

        /// <summary>Reads the package view; a package already added is returned as it is.</summary>
        public static UIPackage AddPackage(string name) {
            string file = name.Replace('\\', '/');
            int slash = file.LastIndexOf('/');
            if (slash >= 0) {
                file = file.Substring(slash + 1);
            }
            UIPackage existing = GetByName(file);
            if (existing != null) {
                return existing;
            }
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "UI", file + ".xml");
            // A missing package gives null and a log here; FairyGUI throws while the game is
            // playing.
            if (!File.Exists(path)) {
                Debug.LogError("FairyGUI: Cannot load ui package in '" + path + "'");
                return null;
            }
            XElement root = XDocument.Load(path).Root;
            var pkg = new UIPackage();
            pkg.name = (string)root.Attribute("name") ?? file;
            pkg.id = (string)root.Attribute("id") ?? string.Empty;
            UIPackage same = GetById(pkg.id) ?? GetByName(pkg.name);
            if (same != null) {
                return same;
            }
            foreach (XElement c in root.Elements("component")) {
                var pi = new PackageItem();
                pi.owner = pkg;
                pi.id = (string)c.Attribute("id") ?? string.Empty;
                pi.name = (string)c.Attribute("name") ?? pi.id;
                pi.extension = (string)c.Attribute("extension") ?? "Component";
                pi.width = (int)ReadFloat(c, "width", 0);
                pi.height = (int)ReadFloat(c, "height", 0);
                pi.xml = c;
                pkg._items.Add(pi);
            }
            _packages.Add(pkg);
            return pkg;
        }

        /// <summary>Drops the package (by name or id); objects made from it stay as they are.</summary>
        public static void RemovePackage(string packageIdOrName) {
            UIPackage pkg = GetById(packageIdOrName) ?? GetByName(packageIdOrName);
            // An unknown id or name only logs here; FairyGUI throws.
            if (pkg == null) {
                Debug.LogError("FairyGUI: '" + packageIdOrName + "' is not a valid package id or name.");
                return;
            }
            // Only forgets the package here; FairyGUI also disposes the package and its loaded
            // assets.
            _packages.Remove(pkg);
        }

        public static UIPackage GetByName(string name) {
            return _packages.Find(p => p.name == name);
        }

        public static UIPackage GetById(string id) {
            return _packages.Find(p => p.id == id);
        }

        /// <summary>Makes the component (the registered type for its url, else its extension kind), or null.</summary>
        public static GObject CreateObject(string pkgName, string resName) {
            UIPackage pkg = GetByName(pkgName);
            if (pkg == null) {
                Debug.LogError("FairyGUI: package '" + pkgName + "' is not added (creating " + resName + ")");
                return null;
            }
            return pkg.CreateObject(resName);
        }

        public static GObject CreateObjectFromURL(string url) {
            PackageItem pi = GetItemByURL(url);
            if (pi == null) {
                Debug.LogError("FairyGUI: resource not found - " + url);
                return null;
            }
            return CreateFromItem(pi);
        }

        /// <summary>The item of a url: ui://packageId+itemId or ui://packageName/resName.</summary>
        public static PackageItem GetItemByURL(string url) {
            if (string.IsNullOrEmpty(url) || !url.StartsWith("ui://", StringComparison.Ordinal)) {
                return null;
            }
            string body = url.Substring(5);
            int slash = body.IndexOf('/');
            if (slash >= 0) {
                UIPackage pkg = GetByName(body.Substring(0, slash));
                return pkg != null ? pkg.GetItemByName(body.Substring(slash + 1)) : null;
            }
            foreach (UIPackage pkg in _packages) {
                if (pkg.id.Length > 0 && body.StartsWith(pkg.id, StringComparison.Ordinal)) {
                    PackageItem pi = pkg.GetItem(body.Substring(pkg.id.Length));
                    if (pi != null) {
                        return pi;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// ui://packageName/resName becomes ui://packageId+itemId when the item is known; any other
        /// url (and an unknown one) is returned unchanged.
        /// </summary>
        public static string NormalizeURL(string url) {
            if (url == null) {
                return null;
            }
            if (url.StartsWith("ui://", StringComparison.Ordinal) && url.IndexOf('/', 5) >= 0) {
                PackageItem pi = GetItemByURL(url);
                if (pi != null) {
                    return "ui://" + pi.owner.id + pi.id;
                }
            }
            return url;
        }

        public GObject CreateObject(string resName) {
            PackageItem pi = GetItemByName(resName);
            if (pi == null) {
                Debug.LogError("FairyGUI: resource not found - " + resName + " in " + name);
                return null;
            }
            return CreateFromItem(pi);
        }

        public PackageItem GetItem(string itemId) {
            return _items.Find(i => i.id == itemId);
        }

        public PackageItem GetItemByName(string resName) {
            return _items.Find(i => i.name == resName);
        }

        public List<PackageItem> GetItems() {
            // Returns a copy; FairyGUI hands back the package's own list.
            return new List<PackageItem>(_items);
        }

        // ---- building objects from the view ----

        internal static GObject CreateFromItem(PackageItem pi) {
            GObject obj = UIObjectFactory.NewObject(pi);
            obj.packageItem = pi;
            obj.SetSize(pi.width, pi.height);
            obj.ConstructFromResource();
            return obj;
        }

        /// <summary>
        /// Adds the item's controllers, children (in order, each with its display gear:
        /// &lt;gearDisplay controller="" pages="page,..."/&gt;) and transitions to com.
        /// </summary>
        internal static void BuildComponent(GComponent com, PackageItem pi) {
            XElement e = pi.xml;
            foreach (XElement c in e.Elements("controller")) {
                string[] names = ReadPages(c);
                string sel = (string)c.Attribute("selected") ?? "0";
                int index;
                if (!int.TryParse(sel, NumberStyles.Integer, CultureInfo.InvariantCulture, out index)) {
                    index = Math.Max(0, Array.IndexOf(names, sel));
                }
                com.AddController(new Controller((string)c.Attribute("name") ?? string.Empty, names, index));
            }
            foreach (XElement c in e.Elements("child")) {
                GObject child = com.AddChild(CreateChild(c, pi));
                XElement gear = c.Element("gearDisplay");
                if (gear != null) {
                    child.gearController = com.GetController((string)gear.Attribute("controller"));
                    child.gearPages = ReadPages(gear);
                }
            }
            foreach (XElement t in e.Elements("transition")) {
                com._transitions.Add(new Transition(com, (string)t.Attribute("name") ?? string.Empty, ReadFloat(t, "duration", 0.5f)));
            }
        }

        private static GObject CreateChild(XElement c, PackageItem owner) {
            UIPackage pkg = owner.owner;
            string type = ((string)c.Attribute("type") ?? "component").ToLowerInvariant();
            string childName = (string)c.Attribute("name") ?? string.Empty;
            GObject obj;
            switch (type) {
                case "component": {
                    string src = (string)c.Attribute("src") ?? string.Empty;
                    PackageItem item = src.StartsWith("ui://", StringComparison.Ordinal) ? GetItemByURL(src) : (pkg.GetItem(src) ?? pkg.GetItemByName(src));
                    if (item == null) {
                        Debug.LogError("FairyGUI: " + pkg.name + "/" + owner.name + ": child '" + childName + "' refers to '" + src + "', which is not in an added package");
                        obj = new GComponent();
                    } else {
                        obj = CreateFromItem(item);
                    }
                    break;
                }
                case "text": obj = new GTextField(); break;
                case "richtext": obj = new GRichTextField(); break;
                case "input": obj = new GTextInput(); break;
                case "loader": obj = UIObjectFactory.NewLoader(); break;
                case "image": obj = new GImage(); break;
                case "graph": obj = new GGraph(); break;
                case "group": obj = new GGroup(); break;
                case "movieclip": obj = new GMovieClip(); break;
                case "list": {
                    GList list = new GList();
                    string item = (string)c.Attribute("defaultItem");
                    if (!string.IsNullOrEmpty(item) && !item.StartsWith("ui://", StringComparison.Ordinal)) {
                        item = "ui://" + pkg.id + item;
                    }
                    list.defaultItem = item;
                    obj = list;
                    break;
                }
                case "button": obj = new GButton(); break;
                case "label": obj = new GLabel(); break;
                case "progressbar": obj = new GProgressBar(); break;
                case "slider": obj = new GSlider(); break;
                case "scrollbar": obj = new GScrollBar(); break;
                case "combobox": obj = new GComboBox(); break;
                default:
                    Debug.LogError("FairyGUI: " + pkg.name + "/" + owner.name + ": child '" + childName + "' has an unknown type '" + type + "'");
                    obj = new GComponent();
                    break;
            }
            obj.name = childName;
            if (c.Attribute("x") != null || c.Attribute("y") != null) {
                obj.SetXY(ReadFloat(c, "x", 0), ReadFloat(c, "y", 0));
            }
            if (c.Attribute("width") != null || c.Attribute("height") != null) {
                obj.SetSize(ReadFloat(c, "width", obj.width), ReadFloat(c, "height", obj.height));
            }
            string text = (string)c.Attribute("text") ?? (string)c.Attribute("title");
            if (text != null) {
                obj.text = text;
            }
            string icon = (string)c.Attribute("icon");
            if (icon != null) {
                obj.icon = icon;
            }
            string url = (string)c.Attribute("url");
            if (url != null && obj is GLoader loader) {
                loader.url = url;
            }
            string visible = (string)c.Attribute("visible");
            if (visible != null) {
                obj.visible = visible != "false" && visible != "0";
            }
            string touchable = (string)c.Attribute("touchable");
            if (touchable != null) {
                obj.touchable = touchable != "false" && touchable != "0";
            }
            if (obj is GComboBox box) {
                ReadComboItems(box, c);
            }
            return obj;
        }

        /// <summary>Items of a combo box from &lt;item title="" value=""/&gt; elements, when there are any.</summary>
        internal static void ReadComboItems(GComboBox box, XElement e) {
            var items = e.Elements("item").ToList();
            if (items.Count == 0) {
                return;
            }
            box.items = items.Select(i => (string)i.Attribute("title") ?? string.Empty).ToArray();
            box.values = items.Select(i => (string)i.Attribute("value") ?? string.Empty).ToArray();
        }

        /// <summary>The page names of a pages="a,b,..." attribute (none when it is missing or empty).</summary>
        private static string[] ReadPages(XElement e) {
            string pages = (string)e.Attribute("pages") ?? string.Empty;
            return pages.Length > 0 ? pages.Split(',').Select(s => s.Trim()).ToArray() : new string[0];
        }

        private static float ReadFloat(XElement e, string attr, float def) {
            string s = (string)e.Attribute(attr);
            float v;
            if (s != null && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) {
                return v;
            }
            return def;
        }
    }

    /// <summary>
    /// Which class is made for a package item url (the game's generated binders), and which
    /// loader class every loader child gets.
    /// </summary>
    public static class UIObjectFactory {
        private static readonly Dictionary<string, Type> _extensions = new Dictionary<string, Type>();
        private static Type _loaderType;

        public static void SetPackageItemExtension(string url, Type type) {
            if (url == null) {
                throw new ArgumentNullException(nameof(url));
            }
            _extensions[url] = type;
        }

        public static void SetLoaderExtension(Type type) {
            _loaderType = type;
        }

        internal static GObject NewObject(PackageItem pi) {
            Type t;
            if (_extensions.TryGetValue("ui://" + pi.owner.id + pi.id, out t) || _extensions.TryGetValue("ui://" + pi.owner.name + "/" + pi.name, out t)) {
                return (GObject)Activator.CreateInstance(t);
            }
            switch (pi.extension) {
                case "Button": return new GButton();
                case "Label": return new GLabel();
                case "ProgressBar": return new GProgressBar();
                case "Slider": return new GSlider();
                case "ScrollBar": return new GScrollBar();
                case "ComboBox": return new GComboBox();
                default: return new GComponent();
            }
        }

        internal static GLoader NewLoader() {
            return _loaderType != null ? (GLoader)Activator.CreateInstance(_loaderType) : new GLoader();
        }
    }

    /// <summary>Global UI settings.</summary>
    public static class UIConfig {
        public static string defaultFont = string.Empty;
        public static Color modalLayerColor = new Color(0f, 0f, 0f, 0.4f);
        public static int touchDragSensitivity = 10;
        public static int touchScrollSensitivity = 20;
        public static int clickDragSensitivity = 2;
    }
}
