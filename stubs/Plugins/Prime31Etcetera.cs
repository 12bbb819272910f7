// Stands in for the Prime31 Etcetera plug-in's Android local notifications (no Android here):
// scheduled notifications are kept in a list and logged.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class AndroidNotificationConfiguration
	{
		public long secondsFromNow;
		public string title;
		public string largeIcon;
		public string smallIcon;
		public int requestCode;

		/// <summary>
		/// subtitle and tickerText are dropped by this stub, while the plug-in keeps them for the
		/// notification it shows.
		/// </summary>
		public AndroidNotificationConfiguration(long secondsFromNow, string title, string subtitle, string tickerText)
		{
			this.secondsFromNow = secondsFromNow;
			this.title = title;
		}
	}

	public static class EtceteraAndroid
	{
		public static readonly List<AndroidNotificationConfiguration> notifications = new List<AndroidNotificationConfiguration>();
		static int lastRequestCode;

		public static int scheduleNotification(AndroidNotificationConfiguration config)
		{
			config.requestCode = ++lastRequestCode;
			notifications.Add(config);
			Debug.Log("EtceteraAndroid: notification " + config.requestCode + " '" + config.title + "' in " + config.secondsFromNow + " s");
			return config.requestCode;
		}

		public static void cancelNotification(int requestCode)
		{
			notifications.RemoveAll(n => n.requestCode == requestCode);
			Debug.Log("EtceteraAndroid: notification " + requestCode + " cancelled");
		}
	}
}
