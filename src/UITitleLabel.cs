/*
 * Localizes a label's text and swaps its font to suit the current language. Start records the
 * label's first font and size. When language support is on, Start then uses the label's existing
 * text as both the localization key and its default value. While enabled, the label listens for
 * language changes and reapplies the font mapping from the remembered original, so repeated
 * switches never compound the scaling.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class UITitleLabel : MonoBehaviour {
    UILabel _label;
    UILabel label { get { if (_label == null) _label = GetComponent<UILabel>(); return _label; } }
    UILocalize _localize;
    /// <summary>
    /// Adds a UILocalize on first use if the object has none.
    /// </summary>
    UILocalize localize { get { if ( _localize == null) { _localize = GetComponent<UILocalize>(); if (_localize == null) { _localize = gameObject.AddComponent<UILocalize>(); } } return _localize; } }

    public bool enableLocalization = true;
    public bool localizeFont = true;
    string currentValue = string.Empty;

    int baseFontSize;
    Font baseFont;

    void Localize(string key, string defaultValue)
    {
        if (!OptionsService.LanguageSupportEnabled)
        {
            return;
        }

        if (string.IsNullOrEmpty(key))
        {
            return;
        }

        label.text = Localization.Get(key);
        localize.key = key;

        LanguageController.Scan(key, defaultValue);
    }

    void OnEnable()
    {
        LanguageController.onLanguageChange += LanguageController_onLanguageChange;
    }

    void OnDisable()
    {
        LanguageController.onLanguageChange -= LanguageController_onLanguageChange;
    }

    void LanguageController_onLanguageChange(Language language)
    {
        RefreshFont();
    }

    void RefreshFont()
    {
        if (localizeFont)
        {
            // The original font is captured only once, so every later swap maps from the label's
            // first font rather than from a font already replaced.
            if (baseFont == null)
            {
                baseFont = label.trueTypeFont;
                baseFontSize = label.fontSize;
            }

            var fontInfo = LanguageController.Instance.GetFontInfo(baseFont, LanguageController.currentLanguage);

            if (fontInfo != null)
            {
                label.trueTypeFont = fontInfo.font;
                // The size scales from the original: a base of 30 with scale 0.8 gives 24; without
                // a mapping, the original font and size come back.
                label.fontSize = (int)(baseFontSize * fontInfo.scale);
            }
            else
            {
                label.trueTypeFont = baseFont;
                label.fontSize = baseFontSize;
            }
        }
    }

    void Awake()
    {
        if (!OptionsService.LanguageSupportEnabled)
        {
            enableLocalization = false;
        }
    }

    void Start ()
	{
        RefreshFont();

        if (OptionsService.LanguageSupportEnabled && enableLocalization)
        {
            Localize(label.text, label.text);
        }
    }
}
