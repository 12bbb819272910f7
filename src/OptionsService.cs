/*
 * Keeps the player's options in PlayerPrefs and raises a static event after each setting that has
 * one is written. Booleans are stored as the ints 1 and 0, and brightness and sensitivity as enum
 * ints that cycle with wrap-around. Unset keys fall back to defaults: sound on, notifications off,
 * brightness and sensitivity Normal, and the language that LanguageController picks.
 */
using UnityEngine;
using System;

public static class OptionsService
{
	private const string KEY_ENABLE_SOUND = "OPTION_ENABLE_SOUND";
	private const string KEY_ENABLE_NOTIFICATIONS = "OPTION_ENABLE_NOTIFICATIONS";
	private const string KEY_BACKGROUND_BRIGHTNESS = "OPTIONS_BACKGROUND_BRIGHTNESS";
	private const string KEY_CONTROL_SENSITIVITY = "OPTIONS_CONTROL_SENSITIVITY";
	private const string KEY_LANGUAGE = "OPTIONS_LANGUAGE";

	/// <summary>
	/// When false, language writes are ignored and reads always return "English".
	/// </summary>
	public static readonly bool LanguageSupportEnabled = true;

	public static event Action<bool> onSoundChanged;
	/// <summary>
	/// NotificationService listens here to reschedule reminders and switch push registration.
	/// </summary>
	public static event Action<bool> onNotificationsChanged;
	public static event Action<BackgroundBrightness> onBackgroundBrightnessChanged;
	public static event Action<ControlSensitivity> onControlSenstivityChanged;

	public static bool GetSound()
	{
		//we want the default to be 'on' so on the first run it won't be kept off
		//please don't change this default it's game play
		if (!PlayerPrefs.HasKey(KEY_ENABLE_SOUND)) return true;

		return GetBool(KEY_ENABLE_SOUND);
	}

	public static void SetSound(bool soundEnabled)
	{
		SetBool(KEY_ENABLE_SOUND, soundEnabled);
		
		if (onSoundChanged != null)
		{
			onSoundChanged(soundEnabled);
		}
	}

	/// <summary>
	/// Tells a player who never chose (no key) apart from one who chose off;
	/// GetNotificationsEnabled reports both as false.
	/// </summary>
	public static bool HasConfiguredNotifications()
	{
		return PlayerPrefs.HasKey(KEY_ENABLE_NOTIFICATIONS);
	}

	public static bool GetNotificationsEnabled()
	{
		if (!PlayerPrefs.HasKey(KEY_ENABLE_NOTIFICATIONS)) return false;

		return GetBool(KEY_ENABLE_NOTIFICATIONS);
	}

	public static void CycleBackgroundBrightness()
	{
		// Example with three enum values: a stored 2 becomes 3, and 3 % 3 wraps to 0. The int is
		// cast straight back, so this relies on the enum values running from 0 without gaps.
		int currentValue = (int)GetBackgroundBrightness();
		currentValue++;
		currentValue %= Enum.GetValues(typeof(BackgroundBrightness)).Length;
		SetBackgroundBightness((BackgroundBrightness)currentValue);
	}

	public static BackgroundBrightness GetBackgroundBrightness()
	{
		if (!PlayerPrefs.HasKey(KEY_BACKGROUND_BRIGHTNESS)) return BackgroundBrightness.Normal;

		// The stored int is cast without a range check, so an out-of-range value comes back
		// unchanged.
		return (BackgroundBrightness)PlayerPrefs.GetInt(KEY_BACKGROUND_BRIGHTNESS);
	}

	public static void SetBackgroundBightness(BackgroundBrightness value)
	{
		PlayerPrefs.SetInt(KEY_BACKGROUND_BRIGHTNESS, (int)value);
		if (onBackgroundBrightnessChanged != null) onBackgroundBrightnessChanged(value);
	}

	public static ControlSensitivity GetControlSensitivity()
	{
		if (!PlayerPrefs.HasKey(KEY_CONTROL_SENSITIVITY)) return ControlSensitivity.Normal;
		return (ControlSensitivity)PlayerPrefs.GetInt(KEY_CONTROL_SENSITIVITY);
	}

	public static void SetControlSensitivity(ControlSensitivity value)
	{
		PlayerPrefs.SetInt(KEY_CONTROL_SENSITIVITY, (int)value);
		if (onControlSenstivityChanged != null) onControlSenstivityChanged(value);
	}

	public static void CycleControlSensitivity()
	{
		int currentValue = (int)GetControlSensitivity();
		currentValue++;
		currentValue %= Enum.GetValues(typeof(ControlSensitivity)).Length;
		SetControlSensitivity((ControlSensitivity)currentValue);
	}

	public static void SetNotifications(bool notificationsEnabled)
	{
		// The event fires after the write, so handlers that call GetNotificationsEnabled see the
		// new value.
		SetBool(KEY_ENABLE_NOTIFICATIONS, notificationsEnabled);

		if (onNotificationsChanged != null)
		{
			onNotificationsChanged(notificationsEnabled);
		}
	}

	private static bool GetBool(string key)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return false;
		}

		// Any stored int other than 1 reads as false.
		return PlayerPrefs.GetInt(key) == 1;
	}

	private static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value == true ? 1 : 0);
	}

	public static void SetLanguage(string languageKey)
	{
		if (LanguageSupportEnabled)
		{
			PlayerPrefs.SetString(KEY_LANGUAGE, languageKey);
		}
	}

	public static string GetLanguage()
	{
		if (!LanguageSupportEnabled) return "English";

		// Until a language is saved, the default is asked of LanguageController on each call and
		// is not stored.
		if (!PlayerPrefs.HasKey(KEY_LANGUAGE)) return LanguageController.GetDefaultLanguage();

		return PlayerPrefs.GetString(KEY_LANGUAGE);
	}
}
