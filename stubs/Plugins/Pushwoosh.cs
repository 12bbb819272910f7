// Stands in for the Pushwoosh push-notification plug-in (no push server here): registering hands
// back a made-up device token.
using System;
using UnityEngine;

public class Pushwoosh
{
	public static string ApplicationCode;
	public static string GcmProjectNumber;
	public static readonly Pushwoosh Instance = new Pushwoosh();

	public event Action<string> OnRegisteredForPushNotifications;
	public event Action<string> OnFailedToRegisteredForPushNotifications;
	public event Action<string> OnPushNotificationsReceived;

	public void RegisterForPushNotifications()
	{
		string token = Guid.NewGuid().ToString("N");
		Debug.Log("Pushwoosh: app " + ApplicationCode + " registered with token " + token);
		OnRegisteredForPushNotifications?.Invoke(token);
	}

	public void UnregisterForPushNotifications()
	{
		Debug.Log("Pushwoosh: app " + ApplicationCode + " unregistered");
	}
}
