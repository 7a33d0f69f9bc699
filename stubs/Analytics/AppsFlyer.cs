// Stand-in for the AppsFlyer analytics SDK (AppsFlyerSDK.AppsFlyer): sends nothing; it logs each in-app event and keeps them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AppsFlyerSDK {
    /// <summary>
    /// The SDK's static front. Events sent before startSDK are kept too (the SDK queues them).
    /// </summary>
    public static class AppsFlyer {
        private static readonly List<KeyValuePair<string, Dictionary<string, string>>> _sentEvents =
            new List<KeyValuePair<string, Dictionary<string, string>>>();

        private static string _devKey;

        /// <summary>Every event sent, name and values, in order (stand-in state).</summary>
        public static IReadOnlyList<KeyValuePair<string, Dictionary<string, string>>> sentEvents {
            get { return _sentEvents; }
        }

        public static void initSDK(string devKey, string appID) {
            _devKey = devKey;
            Debug.Log("analytics: init " + appID);
        }

        public static void startSDK() {
            if (_devKey == null) {
                Debug.LogWarning("analytics: startSDK before initSDK");
                return;
            }
            Debug.Log("analytics: started");
        }

        public static void setCustomerUserId(string id) {
        }

        public static void sendEvent(string eventName, Dictionary<string, string> eventValues) {
            Dictionary<string, string> values = eventValues != null
                ? new Dictionary<string, string>(eventValues)
                : new Dictionary<string, string>();
            _sentEvents.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, values));
            Debug.Log("analytics: " + eventName + " " + string.Join(",", values.Select(kv => kv.Key + "=" + kv.Value)));
        }
    }
}
