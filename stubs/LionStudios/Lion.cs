// Stand-in for the publisher's Lion SDK pieces the push manager calls: its logger and its OneSignal analytics event,
// both written to the log, and a dictionary's JSON dump.
using System.Collections.Generic;
using System.Text.Json;

namespace LionFramework.Logger
{
    public static class LionDebug
    {
        public static void Log(string message, object context) => UnityEngine.Debug.Log(message);
    }
}

namespace LionStudios.Suite.OneSignalAnalytics
{
    public static class OneSignalAnalyticsExtensions
    {
        public static void SendOneSignalEvent(this string eventName, Dictionary<string, object> parameters) =>
            UnityEngine.Debug.Log("Push event " + eventName);

        public static string JsonDump(this Dictionary<string, object> values) => JsonSerializer.Serialize(values);
    }
}
