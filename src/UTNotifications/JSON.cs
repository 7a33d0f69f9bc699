/*
 * Passes a JSON string straight to SimpleJSON's JSONNode.Parse and returns the resulting node.
 */
using SimpleJSON;

namespace UTNotifications {
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return JSONNode.Parse(aJSON);
        }
    }
}
