// Stand-in for UTNotifications (Manager, JSONNode): keeps the scheduled local notifications in
// Manager.Scheduled, cancels them, logs each; JSONNode parses with System.Text.Json.
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;

namespace UTNotifications
{
    public class ScheduledNotification
    {
        public int Id;
        public string Title;
        public string Text;
    }

    public class Manager
    {
        public static readonly Manager Instance = new Manager();
        public static readonly List<ScheduledNotification> Scheduled = new List<ScheduledNotification>();

        public bool Initialize(bool willHandleReceivedNotifications, int startId = 0, bool incrementalId = false)
        {
            Host.Log("[Push] initialized");
            return true;
        }

        /// <summary>
        /// Nothing reaches the device; userData and notificationProfile are ignored, and only id,
        /// title and text are kept.
        /// </summary>
        public void ScheduleNotification(int triggerInSeconds, string title, string text, int id,
            IDictionary<string, string> userData = null, string notificationProfile = null)
        {
            Add(triggerInSeconds, 0, title, text, id);
        }

        public void ScheduleNotificationRepeating(int firstTriggerInSeconds, int intervalSeconds, string title,
            string text, int id, IDictionary<string, string> userData = null, string notificationProfile = null)
        {
            Add(firstTriggerInSeconds, intervalSeconds, title, text, id);
        }

        public void CancelAllNotifications()
        {
            Host.Log("[Push] cancel all (" + Scheduled.Count + ")");
            Scheduled.Clear();
        }

        private void Add(int seconds, int interval, string title, string text, int id)
        {
            Scheduled.RemoveAll(n => n.Id == id);
            Scheduled.Add(new ScheduledNotification { Id = id, Title = title, Text = text });
            Host.Log("[Push] #" + id + " in " + seconds + "s" + (interval > 0 ? " every " + interval + "s" : "") +
                     ": " + title + " / " + text);
        }
    }

    public class JSONNode
    {
        private readonly JsonNode m_node;

        private JSONNode(JsonNode node) { m_node = node; }

        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode(JsonNode.Parse(aJSON));
        }

        public JSONNode this[string key] => Wrap(m_node is JsonObject o && o.TryGetPropertyValue(key, out var v) ? v : null);

        public JSONNode this[int index] => Wrap(m_node is JsonArray a && index >= 0 && index < a.Count ? a[index] : null);

        public string Value => m_node is JsonValue v ? (v.TryGetValue(out string s) ? s : v.ToJsonString()) : m_node?.ToJsonString();

        public override string ToString() { return m_node == null ? "null" : m_node.ToJsonString(); }

        private static JSONNode Wrap(JsonNode node) { return node == null ? null : new JSONNode(node); }
    }
}
