// Stand-in for SimpleJSON (SimpleJSON): JSONNode.Parse handed on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON {
    /// <summary>A parsed JSON value (the game reads nothing from it).</summary>
    public class JSONNode {
        private readonly JsonElement _element;

        private JSONNode(JsonElement element) {
            _element = element;
        }

        /// <summary>Parses JSON text; malformed text throws System.Text.Json's JsonException.</summary>
        public static JSONNode Parse(string aJSON) {
            using (JsonDocument doc = JsonDocument.Parse(aJSON)) {
                return new JSONNode(doc.RootElement.Clone());
            }
        }
    }
}
