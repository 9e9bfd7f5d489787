/*
 * Static helper that forwards JSON parsing straight to JSONNode.Parse.
 */
namespace UTNotifications {
    public static class JSON {

        public static JSONNode Parse (string aJSON) {
            return JSONNode.Parse (aJSON);
        }
    }
}
