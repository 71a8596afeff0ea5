/*
 * Sets up the OneSignal push service in Awake from the shared settings asset, so it is ready
 * before Start adds its observers. Those observers only write to the log. Init sets the log
 * levels, builds the settings dictionary, attaches the notification-opened handler and finishes
 * the builder. It asks for permission only when auto-prompt is on. An opened notification goes
 * from the static handler to the payload overload, then to the string overload, which logs it and
 * sends the fixed opened event.
 */
using System;
using System.Collections.Generic;
using LionFramework.Logger;
using LionStudios.Suite.OneSignalAnalytics;
using OneSignalSDK;
using UnityEngine;
using UnityEngine.Events;

public class OneSignalManager : MonoBehaviour
{
	private void Awake()
	{
		this.Init();
	}

	private void Init()
	{
		this.settings = OneSignalSettings.Instance;
		OneSignalLoggingSettingsObject loggingSettings = this.settings.loggingSettings;
		OneSignal.LogLevel consoleLogLevel = loggingSettings.ConsoleLogLevel;
		OneSignal.LogLevel visualLogLevel = loggingSettings.VisualLogLevel;
		OneSignal.SetLogLevel(consoleLogLevel, visualLogLevel);
		string appId = this.settings.AppId;
		// The third entry is true only for the InAppAlert display option, and false for every
		// other option.
		Dictionary<string, bool> dictionary = new Dictionary<string, bool>
		{
			{
				"kOSSettingsKeyAutoPrompt",
				this.settings.AutoPrompt
			},
			{
				"kOSSettingsKeyInAppLaunchURL",
				this.settings.InAppLaunchUrl
			},
			{
				"kOSSettingsKeyInFocusDisplayOption",
				this.settings.InFocusDisplayType == OneSignal.OSInFocusDisplayOption.InAppAlert
			}
		};
		// The handler and the settings are attached to the builder before EndInit closes the
		// chain.
		OneSignal.StartInit(appId).HandleNotificationOpened(new OneSignal.NotificationOpenedCallback(OneSignalManager.OneSignalHandleNotificationOpened)).Settings(dictionary).EndInit();
		if (this.settings.AutoPrompt)
		{
			OneSignal.PromptForPushNotificationsWithUserResponse(new OneSignal.PromptForPushNotificationPermissionResponseHandler(this.OneSignalPromptForPushNotificationsReponse));
		}
	}

	private void Start()
	{
		OneSignal.AddPermissionObserver(new Action<OSPermissionStateChanges>(this.OneSignal_permissionObserver));
		// Only the player id is logged, and the push token is ignored.
		OneSignal.IdsAvailable(delegate(string userId, string pushToken)
		{
			LionDebug.Log("[ONE_SIGNAL_IDS]: playerId " + userId, null);
		});
	}

	private void OneSignal_permissionObserver(OSPermissionStateChanges stateChanges)
	{
		LionDebug.Log("[OneSignalManager].OneSignal_permissionObserver: " + stateChanges.ToJSONString(true), null);
	}

	private static void OneSignalHandleNotificationOpened(OSNotificationOpenedResult result)
	{
		OSNotificationPayload notification = result.notification;
		Dictionary<string, object> rawPayload = notification.rawPayload;
		// The raw payload is turned into text only so it can be logged.
		string text = rawPayload.JsonDump();
		LionDebug.Log("notification_payload:\n" + text, null);
		OneSignalManager.NotificationOpened(notification);
	}

	private void OneSignalPromptForPushNotificationsReponse(bool accepted)
	{
		LionDebug.Log("[OneSignalManager].PromptForPushNotificationsReponse: accepted=" + accepted, null);
	}

	public static void NotificationOpened(OSNotificationPayload payload)
	{
		string title = payload.title;
		string sub_title = payload.sub_title;
		string body = payload.body;
		OneSignalManager.NotificationOpened(title, sub_title, body);
	}

	public static void NotificationOpened(string header, string subtitle, string text)
	{
		LionDebug.Log("[OneSignalManager].NotificationOpened: header=" + header + " subtitle=" + subtitle + " text=" + text + " ", null);
		// Sends the constant event name, not the notification text, so every opened notification
		// produces the same event.
		OneSignalManager.NOTIFICATION_EVENT_SENT.SendOneSignalEvent(null);
	}

	public static void NotificationConsentEvent(string eventStatus)
	{
		// The status string itself is used as the event name.
		eventStatus.SendOneSignalEvent(null);
	}

	public static readonly string NOTIFICATION_EVENT_SENT = "OS_NOTIFICATION_OPENED";

	public OneSignalSettings settings;
}
