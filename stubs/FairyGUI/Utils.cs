// Stand-in for FairyGUI.Utils: XML (a thin wrapper over System.Xml.Linq) and ToolSet.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace FairyGUI.Utils {
    /// <summary>An XML element: name, text, attributes and child elements.</summary>
    public class XML {
        private readonly XElement _e;

        public XML(string xmlString) {
            _e = XElement.Parse(xmlString);
        }

        internal XML(XElement e) {
            _e = e;
        }

        public static XML Create(string tag) {
            return new XML(new XElement(tag));
        }

        public string name {
            get { return _e.Name.LocalName; }
        }

        public string text {
            get { return _e.Value; }
            set { _e.Value = value ?? string.Empty; }
        }

        public bool HasAttribute(string attrName) {
            return _e.Attribute(attrName) != null;
        }

        public string GetAttribute(string attrName) {
            return GetAttribute(attrName, null);
        }

        public string GetAttribute(string attrName, string defValue) {
            XAttribute a = _e.Attribute(attrName);
            return a != null ? a.Value : defValue;
        }

        public int GetAttributeInt(string attrName) {
            return GetAttributeInt(attrName, 0);
        }

        public int GetAttributeInt(string attrName, int defValue) {
            int v;
            string s = GetAttribute(attrName);
            return s != null && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defValue;
        }

        public float GetAttributeFloat(string attrName) {
            return GetAttributeFloat(attrName, 0);
        }

        public float GetAttributeFloat(string attrName, float defValue) {
            float v;
            string s = GetAttribute(attrName);
            return s != null && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defValue;
        }

        public bool GetAttributeBool(string attrName) {
            return GetAttributeBool(attrName, false);
        }

        public bool GetAttributeBool(string attrName, bool defValue) {
            string s = GetAttribute(attrName);
            return s != null ? s == "true" || s == "1" : defValue;
        }

        public string[] GetAttributeArray(string attrName) {
            return GetAttributeArray(attrName, ',');
        }

        public string[] GetAttributeArray(string attrName, char seperator) {
            string s = GetAttribute(attrName);
            return s != null ? (s.Length == 0 ? new string[0] : s.Split(seperator)) : null;
        }

        public void SetAttribute(string attrName, string attrValue) {
            _e.SetAttributeValue(attrName, attrValue);
        }

        public void SetAttribute(string attrName, int attrValue) {
            SetAttribute(attrName, attrValue.ToString(CultureInfo.InvariantCulture));
        }

        public void SetAttribute(string attrName, float attrValue) {
            SetAttribute(attrName, attrValue.ToString(CultureInfo.InvariantCulture));
        }

        public void SetAttribute(string attrName, bool attrValue) {
            SetAttribute(attrName, attrValue ? "true" : "false");
        }

        public void RemoveAttribute(string attrName) {
            _e.SetAttributeValue(attrName, null);
        }

        /// <summary>The first child element with that name, or null.</summary>
        public XML GetNode(string selector) {
            XElement c = _e.Element(selector);
            return c != null ? new XML(c) : null;
        }

        public XMLList Elements() {
            return new XMLList(_e.Elements().Select(x => new XML(x)));
        }

        public XMLList Elements(string selector) {
            return new XMLList(_e.Elements(selector).Select(x => new XML(x)));
        }

        public void AppendChild(XML child) {
            _e.Add(child._e);
        }

        public override string ToString() {
            return _e.ToString();
        }
    }

    public class XMLList : IEnumerable<XML> {
        private readonly List<XML> _list;

        public XMLList() {
            _list = new List<XML>();
        }

        public XMLList(IEnumerable<XML> items) {
            _list = new List<XML>(items);
        }

        public int Count {
            get { return _list.Count; }
        }

        public XML this[int index] {
            get { return _list[index]; }
        }

        public void Add(XML xml) {
            _list.Add(xml);
        }

        public IEnumerator<XML> GetEnumerator() {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return _list.GetEnumerator();
        }
    }

    public static class ToolSet {
        /// <summary>Re-parents a transform, keeping its local values.</summary>
        public static void SetParent(Transform t, Transform parent) {
            if (t != null) {
                t.SetParent(parent, false);
            }
        }
    }
}
