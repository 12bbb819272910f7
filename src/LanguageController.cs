/*
 * Keeps the current language in static state. It is set from the saved option on Awake, or by
 * SetLanguage, which saves it, applies it to Localization and raises onLanguageChange. Localise
 * looks texts up; Scan warns about missing keys outside English; fonts maps a base font and a
 * language to a replacement font and scale.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LanguageController : SingletonBehaviour<LanguageController>
{
	[Serializable]
	public class FontInfo
	{
		public Font baseFont;
		public Language language;
		public Font font;
		public float scale = 1f;
	}

	public List<FontInfo> fonts;

	public static Language currentLanguage { get; private set; }

	public static event Action<Language> onLanguageChange;

	static HashSet<string> scanned = new HashSet<string>();

	protected override void SingletonAwake()
	{
		// Enum.Parse throws if the saved string is not a Language name.
		Apply((Language)Enum.Parse(typeof(Language), OptionsService.GetLanguage()));
	}

	// The keys are the English texts, so a key without an entry shows as itself.
	public static string Localise(string key, string defaultValue = null)
	{
		if(string.IsNullOrEmpty(key) || !Localization.Exists(key))
		{
			return defaultValue ?? key;
		}
		return Localization.Get(key);
	}

	public static void Scan(string key, string defaultValue)
	{
		// scanned.Add returns false for a key already warned about, so each key is logged at most
		// once per run.
		if(currentLanguage != Language.English && !Localization.Exists(key) && scanned.Add(key))
		{
			Debug.LogWarning("No " + currentLanguage + " text for '" + key + "', showing '" + defaultValue + "'");
		}
	}

	public static string GetDefaultLanguage()
	{
		return Language.English.ToString();
	}

	public void SetLanguage(Language language)
	{
		Debug.Log("Language set to " + language);
		OptionsService.SetLanguage(language.ToString());
		Apply(language);

		if(onLanguageChange != null)
		{
			onLanguageChange(language);
		}
	}

	public FontInfo GetFontInfo(Font font, Language language)
	{
		return fonts.Find(f => f.baseFont == font && f.language == language);
	}

	static void Apply(Language language)
	{
		currentLanguage = language;
		Localization.language = language.ToString();
	}
}
