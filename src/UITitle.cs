/*
 * Controls the title screen. Awake collects every UIThemeWidgetSet below it, including inactive
 * ones. Show fades in through the fader, then runs the caller's callback and restores the buttons.
 * Hide turns off the buttons and the theme widget container but leaves the logo.
 * UpdateThemeSettings shows only the widget sets whose theme list contains the given theme.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UITitle : MonoBehaviour {
    public UIButton shopButton;
    public UIButton optionsButton;
    public UIButton missionsButton;
    public UIButton leaderboardButton;
    public UIButton achievementsButton;
    public UIFader fader;

    public UITweenToggle logo;

    public GameObject themeWidgetContainer;

    private List<UIThemeWidgetSet> themeWidgets;


    /// <summary>
    /// Passing true includes widget sets on inactive objects, so sets hidden now can still be shown
    /// later by UpdateThemeSettings.
    /// </summary>
    private void Awake() {
        themeWidgets = new List<UIThemeWidgetSet>(GetComponentsInChildren<UIThemeWidgetSet>(true));
    }

    private void Start() {
        RefreshButtons();
    }

    public void OnClick_Shop() {
        UIController.Instance.shop.Show();
    }

    public void OnClick_Missions() {
        UIController.Instance.missions.Show();
    }

    public void OnClick_Options() {
        UIController.Instance.options.Show();
    }

    public void HideLogo() {
        logo.Hide();
    }

    /// <summary>
    /// Every button is turned on and enabled except missions, which is shown only when
    /// PlayerProfile reports missions as enabled; this undoes Hide.
    /// </summary>
    private void RefreshButtons() {
        shopButton.gameObject.SetActive(true);
        shopButton.isEnabled = true;

        optionsButton.gameObject.SetActive(true);
        optionsButton.isEnabled = true;

        missionsButton.gameObject.SetActive(PlayerProfile.MissionsEnabled());
        missionsButton.isEnabled = true;

        leaderboardButton.gameObject.SetActive(true);
        leaderboardButton.isEnabled = true;

        achievementsButton.gameObject.SetActive(true);
        achievementsButton.isEnabled = true;

        themeWidgetContainer.gameObject.SetActive(true);
    }

    /// <summary>
    /// The buttons come back only after the fade finishes and after the caller's callback, which
    /// may be null.
    /// </summary>
    public void Show(Action fadeCallback) {
        logo.Show();

        fader.Show(() => {
            if (fadeCallback != null) {
                fadeCallback();
            }
            RefreshButtons();
        }
       );
    }

    /// <summary>
    /// Only the objects are hidden; the isEnabled flags are left for RefreshButtons to set again.
    /// </summary>
    public void Hide() {
        shopButton.gameObject.SetActive(false);
        optionsButton.gameObject.SetActive(false);
        missionsButton.gameObject.SetActive(false);
        leaderboardButton.gameObject.SetActive(false);
        achievementsButton.gameObject.SetActive(false);
        themeWidgetContainer.SetActive(false);
    }

    public void OnClick_Leaderboard() {
        GameSocialService.Instance.ShowLeaderboard();
    }

    public void OnClick_Achievements() {
        GameSocialService.Instance.ShowAchievements();
    }


    public void OnClick_Feedback() {
        GameController.Instance.ShowConfirmDialog("Feedback", "We love feedback, good and bad! Want to email us?", (confirm) => {
            if (confirm) {
                Application.OpenURL("mailto:" + GameController.settings.feedbackEmail);
            }
        });
    }

    /// <summary>
    /// A widget set whose themes list contains the theme is shown and every other set is hidden.
    /// </summary>
    public void UpdateThemeSettings(ThemeData theme) {
        foreach (UIThemeWidgetSet w in themeWidgets) {
            if (w.themes.Contains(theme)) {
                w.Show();
            } else {
                w.Hide();
            }
        }
    }
}
