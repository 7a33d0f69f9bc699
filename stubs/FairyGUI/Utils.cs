// Stand-in for FairyGUI.Utils: XML (the view element given to ConstructFromXML) and ToolSet.
using System.Xml.Linq;
using UnityEngine;

namespace FairyGUI.Utils {
    /// <summary>An XML element of a view (nothing in the game reads it).</summary>
    public class XML {
        internal XML(XElement e) {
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
