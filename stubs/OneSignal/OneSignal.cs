// Stand-in for the OneSignal push SDK (OneSignalSDK): initializing logs the app id and settings, the permission prompt
// and the ids answer at once, and a notification is opened only by the host's notification line or a test
// (OpenNotification), which reaches the handler given at init.
using System;
using System.Collections.Generic;

namespace OneSignalSDK
{
    public static class OneSignal
    {
        public enum LogLevel { NONE, FATAL, ERROR, WARN, INFO, DEBUG, VERBOSE }
        public enum OSInFocusDisplayOption { None, InAppAlert, Notification }

        public delegate void NotificationOpenedCallback(OSNotificationOpenedResult result);
        public delegate void PromptForPushNotificationPermissionResponseHandler(bool accepted);

        private static NotificationOpenedCallback opened;

        public static void SetLogLevel(LogLevel consoleLogLevel, LogLevel visualLogLevel) { }

        public static Builder StartInit(string appId) => new Builder(appId);

        public static void PromptForPushNotificationsWithUserResponse(PromptForPushNotificationPermissionResponseHandler handler) => handler(true);

        public static void AddPermissionObserver(Action<OSPermissionStateChanges> observer) =>
            observer(new OSPermissionStateChanges { accepted = true });

        public static void IdsAvailable(Action<string, string> onIds) => onIds(Guid.Empty.ToString(), null);

        /// <summary>Opens a notification, as a tap on it would; the host and the tests call it.</summary>
        public static void OpenNotification(OSNotificationPayload payload) =>
            opened?.Invoke(new OSNotificationOpenedResult { notification = payload });

        public class Builder
        {
            private readonly string appId;
            private NotificationOpenedCallback callback;
            private Dictionary<string, bool> settings = new Dictionary<string, bool>();

            internal Builder(string appId) => this.appId = appId;

            public Builder HandleNotificationOpened(NotificationOpenedCallback onOpened) { callback = onOpened; return this; }

            public Builder Settings(Dictionary<string, bool> values) { settings = values; return this; }

            public void EndInit()
            {
                opened = callback;
                UnityEngine.Debug.Log("Push initialized: " + appId + " " + string.Join(", ", settings));
            }
        }
    }

    public class OSPermissionStateChanges
    {
        internal bool accepted;
        public string ToJSONString(bool pretty) => "{\"to\":{\"status\":\"" + (accepted ? "Authorized" : "Denied") + "\"}}";
    }

    public class OSNotificationOpenedResult
    {
        public OSNotificationPayload notification;
    }

    public class OSNotificationPayload
    {
        public Dictionary<string, object> rawPayload = new Dictionary<string, object>();
        public string title;
        public string sub_title;
        public string body;
    }

    /// <summary>The SDK's log levels for the console and for on-screen messages.</summary>
    [Serializable]
    public class OneSignalLoggingSettingsObject
    {
        public OneSignal.LogLevel ConsoleLogLevel = OneSignal.LogLevel.WARN;
        public OneSignal.LogLevel VisualLogLevel = OneSignal.LogLevel.NONE;
    }
}
