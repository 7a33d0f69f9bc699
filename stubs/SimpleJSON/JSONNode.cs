// Stand-in for SimpleJSON (SimpleJSON): JSONNode.Parse handed on to System.Text.Json, with SimpleJSON's read-side accessors.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON {
    /// <summary>
    /// A read-only JSON value. As in SimpleJSON, a missing key or index gives a node that equals
    /// null, whose Value is "" and whose As* accessors give their defaults, so lookups can chain.
    /// </summary>
    public class JSONNode {
        private static readonly JsonSerializerOptions WriteOptions = new JsonSerializerOptions {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        private readonly JsonElement _element;
        private readonly bool _missing;

        internal JSONNode(JsonElement element) {
            _element = element;
        }

        private JSONNode() {
            _missing = true;
        }

        private static readonly JSONNode Missing = new JSONNode();

        /// <summary>Parses JSON text; malformed text throws System.Text.Json's JsonException.</summary>
        public static JSONNode Parse(string aJSON) {
            using (JsonDocument doc = JsonDocument.Parse(aJSON)) {
                return Wrap(doc.RootElement.Clone());
            }
        }

        private static JSONNode Wrap(JsonElement element) {
            switch (element.ValueKind) {
                case JsonValueKind.Object:
                    return new JSONObject(element);
                case JsonValueKind.Array:
                    return new JSONArray(element);
                default:
                    return new JSONNode(element);
            }
        }

        private bool IsNullLike {
            get { return _missing || _element.ValueKind == JsonValueKind.Null; }
        }

        /// <summary>The member of an object by key.</summary>
        public JSONNode this[string aKey] {
            get {
                JsonElement value;
                if (!_missing && aKey != null && _element.ValueKind == JsonValueKind.Object
                        && _element.TryGetProperty(aKey, out value)) {
                    return Wrap(value);
                }
                return Missing;
            }
        }

        /// <summary>The element of an array by index.</summary>
        public JSONNode this[int aIndex] {
            get {
                if (!_missing && _element.ValueKind == JsonValueKind.Array
                        && aIndex >= 0 && aIndex < _element.GetArrayLength()) {
                    return Wrap(_element[aIndex]);
                }
                return Missing;
            }
        }

        /// <summary>Members of an object or elements of an array; 0 otherwise.</summary>
        public int Count {
            get {
                if (_missing) {
                    return 0;
                }
                switch (_element.ValueKind) {
                    case JsonValueKind.Object:
                        int n = 0;
                        foreach (JsonProperty p in _element.EnumerateObject()) {
                            n++;
                        }
                        return n;
                    case JsonValueKind.Array:
                        return _element.GetArrayLength();
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// A string's text, a number's digits, "true"/"false", "null"; "" for objects, arrays and
        /// missing nodes.
        /// </summary>
        public string Value {
            get {
                if (_missing) {
                    return "";
                }
                switch (_element.ValueKind) {
                    case JsonValueKind.String:
                        return _element.GetString();
                    case JsonValueKind.Number:
                    case JsonValueKind.True:
                    case JsonValueKind.False:
                    case JsonValueKind.Null:
                        return _element.GetRawText();
                    default:
                        return "";
                }
            }
        }

        public double AsDouble {
            get {
                double d;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0.0;
            }
        }

        public int AsInt {
            get { return (int)AsDouble; }
        }

        public float AsFloat {
            get { return (float)AsDouble; }
        }

        /// <summary>A JSON boolean; else "true"/"false" text; else whether Value is non-empty.</summary>
        public bool AsBool {
            get {
                if (!_missing && _element.ValueKind == JsonValueKind.True) {
                    return true;
                }
                if (!_missing && _element.ValueKind == JsonValueKind.False) {
                    return false;
                }
                bool b;
                return bool.TryParse(Value, out b) ? b : !string.IsNullOrEmpty(Value) && !IsNullLike;
            }
        }

        /// <summary>This node if it is an array, else null.</summary>
        public JSONArray AsArray {
            get { return this as JSONArray; }
        }

        /// <summary>This node if it is an object, else null.</summary>
        public JSONObject AsObject {
            get { return this as JSONObject; }
        }

        /// <summary>The node as compact JSON text ("" for a missing node).</summary>
        public override string ToString() {
            return _missing ? "" : JsonSerializer.Serialize(_element, WriteOptions);
        }

        public static bool operator ==(JSONNode a, object b) {
            if (ReferenceEquals(a, b)) {
                return true;
            }
            bool aNull = ReferenceEquals(a, null) || a.IsNullLike;
            bool bNull = b == null || (b is JSONNode n && n.IsNullLike);
            if (aNull || bNull) {
                return aNull && bNull;
            }
            return false;
        }

        public static bool operator !=(JSONNode a, object b) {
            return !(a == b);
        }

        public override bool Equals(object obj) {
            return this == obj;
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }
    }

    /// <summary>A JSON array.</summary>
    public class JSONArray : JSONNode {
        internal JSONArray(JsonElement element) : base(element) {
        }
    }

    /// <summary>A JSON object.</summary>
    public class JSONObject : JSONNode {
        internal JSONObject(JsonElement element) : base(element) {
        }
    }
}
