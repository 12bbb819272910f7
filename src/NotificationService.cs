/*
 * Ties push and local notifications to the player's notification option. Awake passes the
 * inspector-set Pushwoosh codes and subscribes to option changes. Start hooks the Pushwoosh events
 * and registers when the player has turned notifications on. Pausing or losing focus schedules a
 * local gift reminder, and resuming cancels it. The scheduled id is kept in PlayerPrefs so a later
 * run can still cancel it.
 */
using UnityEngine;
using Prime31;

public class NotificationService : SingletonBehaviour<NotificationService>
{
	/// <summary>
	/// PlayerPrefs key that holds the id of the reminder currently scheduled; the key is absent
	/// when no reminder is tracked.
	/// </summary>
	private const string KEY_ANDROID_NOTIFICATION_ID = "GIFT_NOTIFICATION_ID";

	public string pushwooshAppId;
	public string gmcProjectNumber;

	protected override void SingletonAwake ()
	{
		// Set in Awake, so the codes are in place before Start touches Pushwoosh.Instance.
		Pushwoosh.ApplicationCode = pushwooshAppId;
		Pushwoosh.GcmProjectNumber = gmcProjectNumber;
		OptionsService.onNotificationsChanged += onNotificationsChanged;
	}
	
	private void pushwoosh_OnPushNotificationsReceived (string payload)
	{
		Debug.Log("Notification received: " + payload);
	}

	private void pushwoosh_OnRegisteredForPushNotificiations (string token)
	{
		Debug.Log("Registered for push notifications: " + token);
	}

	private void pushwoosh_onFailedToRegisteredForPushNotifications (string error)
	{
		Debug.LogWarning("Failed to register for push notifications: " + error);
	}

	protected override void SingletonDestroy ()
	{
		OptionsService.onNotificationsChanged -= onNotificationsChanged;
		// The null check covers the Pushwoosh instance being gone by the time this object is
		// destroyed.
		if (Pushwoosh.Instance != null)
		{
			Pushwoosh.Instance.OnFailedToRegisteredForPushNotifications -= pushwoosh_onFailedToRegisteredForPushNotifications;
			Pushwoosh.Instance.OnRegisteredForPushNotifications -= pushwoosh_OnRegisteredForPushNotificiations;
			Pushwoosh.Instance.OnPushNotificationsReceived -= pushwoosh_OnPushNotificationsReceived;
		}
	}

	/// <summary>
	/// Reschedules the local reminder against the new setting, then registers or unregisters for
	/// push to match it.
	/// </summary>
	private void onNotificationsChanged (bool notificationsEnabled)
	{
		SetLocalNotifications();

		if (notificationsEnabled)
		{
			RegisterForPushNotifications();
		}
		else
		{
			UnregisterForPushNotifications();
		}
	}

	private void ClearLocalNotifications ()
	{
		Debug.Log("Clearing existing notifications");
		CancelAndroidNotification();
	}

	private void CancelAndroidNotification ()
	{
		// Only an id saved by SetLocalNotifications is cancelled. The key is then deleted so the
		// same id is not cancelled again.
		if (PlayerPrefs.HasKey(KEY_ANDROID_NOTIFICATION_ID))
		{
			EtceteraAndroid.cancelNotification(PlayerPrefs.GetInt(KEY_ANDROID_NOTIFICATION_ID));
			PlayerPrefs.DeleteKey(KEY_ANDROID_NOTIFICATION_ID);
		}
	}

	private void SetLocalNotifications ()
	{
		bool notificationsEnabled = OptionsService.GetNotificationsEnabled();

		if (notificationsEnabled)
		{
			// Cancelling first keeps at most one tracked reminder, because each new schedule
			// overwrites the stored id.
			CancelAndroidNotification();
			if (!PrizeService.Instance.CanClaimGift())
			{
				// The delay is the remaining gift cooldown; for example, 90 minutes left gives
				// 5400 seconds.
				long timeUntilGift = (long)PrizeService.Instance.TimeUntilGift().TotalSeconds;
				var config = new AndroidNotificationConfiguration(timeUntilGift, "Astro Attack", LanguageKeys.GIFT_REMINDER_BODY, string.Empty);
				config.largeIcon = "icon_large";
				config.smallIcon = "icon_small";
				int id = EtceteraAndroid.scheduleNotification(config);
				PlayerPrefs.SetInt(KEY_ANDROID_NOTIFICATION_ID, id);

				Debug.Log("Setting local notification in " + timeUntilGift + " seconds");
			}
			else
			{
				Debug.Log("No need to set notification - can already claim it");
			}
		}
	}

	void Start ()
	{
		Pushwoosh.Instance.OnFailedToRegisteredForPushNotifications += pushwoosh_onFailedToRegisteredForPushNotifications;
		Pushwoosh.Instance.OnRegisteredForPushNotifications += pushwoosh_OnRegisteredForPushNotificiations;
		Pushwoosh.Instance.OnPushNotificationsReceived += pushwoosh_OnPushNotificationsReceived;

		// Players who have never answered the option, or who turned it off, are not registered at
		// startup.
		if (OptionsService.HasConfiguredNotifications() && OptionsService.GetNotificationsEnabled())
		{
			RegisterForPushNotifications();
		}
	}

	public void RegisterForPushNotifications ()
	{
		Debug.Log("Registering for push notifications");
		Pushwoosh.Instance.RegisterForPushNotifications();
	}

	public void UnregisterForPushNotifications ()
	{
		Debug.Log("Unregistering for push notifications");
		Pushwoosh.Instance.UnregisterForPushNotifications();
	}

	void OnApplicationPause (bool isPaused)
	{
		if (isPaused)
		{
			SetLocalNotifications();
		}
		else
		{
			ClearLocalNotifications();
		}
	}

	void OnApplicationFocus (bool hasFocus)
	{
		// Losing focus is handled as a pause and regaining it as a resume.
		OnApplicationPause(!hasFocus);
	}
}
