/*
 * Shows only the child toggle for the current language, refreshing at Start and whenever the
 * language changes. Awake collects all child toggles, inactive ones too, and keeps those flagged
 * as default.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageToggleGroup : MonoBehaviour
{
    List<LanguageToggle> toggles;
    List<LanguageToggle> defaultToggles = new List<LanguageToggle>();

    /// <summary>
    /// Every toggle whose language matches is shown, so two matches both appear. If none match,
    /// every default toggle is shown as a fallback.
    /// </summary>
    private void Refresh()
    {
        bool foundToggle = false;
        foreach (var toggle in toggles)
        {
            if (toggle.language == LanguageController.currentLanguage)
            {
                foundToggle = true;
                toggle.Show(true);
            }
            else
            {
                toggle.Show(false);
            }
        }

        //Our default to show
        if (!foundToggle)
        {
            foreach (var toggle in defaultToggles)
            {
                toggle.Show(true);
            }
        }
    }

    /// <summary>
    /// The subscription lasts only while the group is enabled; Start covers the first display,
    /// since no change event may ever fire.
    /// </summary>
    private void OnEnable()
    {
        LanguageController.onLanguageChange += LanguageController_onLanguageChange;
    }

    private void OnDisable()
    {
        LanguageController.onLanguageChange -= LanguageController_onLanguageChange;
    }

    private void LanguageController_onLanguageChange(Language language)
    {
        Refresh();
    }

    void Awake()
    {
        toggles = new List<LanguageToggle>(GetComponentsInChildren<LanguageToggle>(true));
        foreach (var toggle in toggles)
        {
            if(toggle.isDefault)
            {
                defaultToggles.Add(toggle);
            }
        }
    }

	// Use this for initialization
	void Start()
	{
        Refresh();

	}
}
