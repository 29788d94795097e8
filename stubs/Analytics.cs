// Stand-in for Unity Analytics (UnityEngine.Analytics.AnalyticsEvent): a plain stand-in; events are recorded in a list and logged, not sent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class AnalyticsEvent
    {
        // Host read-back: every event sent, with its values.
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Sent = new List<KeyValuePair<string, IDictionary<string, object>>>();

        static AnalyticsResult Send(string name, string levelName, IDictionary<string, object> eventData)
        {
            var data = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
            if (levelName != null) data["level_name"] = levelName;
            Sent.Add(new KeyValuePair<string, IDictionary<string, object>>(name, data));
            Debug.Log("Analytics " + name + ": " + string.Join(", ", data.Select(kv => kv.Key + "=" + kv.Value)));
            // Always Ok in this stub; Unity's AnalyticsEvent can return other results, such as
            // NotInitialized or AnalyticsDisabled.
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult LevelStart(string levelName, IDictionary<string, object> eventData = null) => Send("level_start", levelName, eventData);
        public static AnalyticsResult LevelQuit(string levelName, IDictionary<string, object> eventData = null) => Send("level_quit", levelName, eventData);
        public static AnalyticsResult LevelFail(string levelName, IDictionary<string, object> eventData = null) => Send("level_fail", levelName, eventData);
        public static AnalyticsResult LevelComplete(string levelName, IDictionary<string, object> eventData = null) => Send("level_complete", levelName, eventData);
        public static AnalyticsResult Custom(string eventName, IDictionary<string, object> eventData = null) => Send(eventName, null, eventData);
    }
}
