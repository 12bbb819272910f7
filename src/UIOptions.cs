/*
 * Drives the options panel: each button click asks the static OptionsService (or another
 * controller) to change a setting, and the panel redraws its labels through RefreshButtons instead
 * of updating them in the click handler. RefreshButtons runs on enable, on every OptionsService
 * change event and on language change, so the four labels follow the current option values
 * whichever code changed them. Restore-purchase and support clicks go through GameController's
 * confirm dialog and only act on a positive answer.
 */
using UnityEngine;

public class UIOptions : MonoBehaviour {
    public UITitleButton soundButton;
    public UITitleButton reminderButton;
	public UITitleButton backgroundBrightnessButton;
	public UITitleButton controlSensitivityButton;

    public float restorePurchaseTimeout = 5f;

    /// <summary>
    /// The subscriptions last for the component's whole life, not just while it is shown, so labels
    /// stay current even when a setting changes while the panel is hidden; OnDestroy removes each
    /// one so the static events stop calling into a destroyed panel.
    /// </summary>
    private void Awake() {
        OptionsService.onNotificationsChanged += OptionsService_onNotificationsChanged;
        OptionsService.onSoundChanged += OptionsService_onSoundChanged;
        OptionsService.onBackgroundBrightnessChanged += OptionService_onBackgroundBrightnessChanged;
        OptionsService.onControlSenstivityChanged += OptionsService_onControlSenstivityChanged;
        LanguageController.onLanguageChange += LanguageController_onLanguageChange;
    }

    private void LanguageController_onLanguageChange(Language language) {
        RefreshButtons();
    }

    private void OnDestroy() {
        OptionsService.onNotificationsChanged -= OptionsService_onNotificationsChanged;
        OptionsService.onSoundChanged -= OptionsService_onSoundChanged;
        OptionsService.onBackgroundBrightnessChanged -= OptionService_onBackgroundBrightnessChanged;
        OptionsService.onControlSenstivityChanged -= OptionsService_onControlSenstivityChanged;
        LanguageController.onLanguageChange -= LanguageController_onLanguageChange;
    }

    /// <summary>
    /// Redraws on every activation so the first open, and any open after a change, shows the
    /// current values.
    /// </summary>
    private void OnEnable() {
        RefreshButtons();
    }

    public void Show() {
        gameObject.SetActive(true);
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    public void OnClick_Back() {

        Hide();
    }

    public void OnClick_Credits() {
        Hide();
        UIController.Instance.credits.Show();
    }

	public void OnClick_BackgroundBrightness() {
		OptionsService.CycleBackgroundBrightness();
	}

	public void OnClick_ControlSensitivity() {
		OptionsService.CycleControlSensitivity();
	}

	/// <summary>
	/// Toggles by reading the current value and writing its negation; the label only changes when
	/// OptionsService raises onSoundChanged, which calls RefreshButtons.
	/// </summary>
	public void OnClick_Sound() {
        OptionsService.SetSound(!OptionsService.GetSound());
    }

    /// <summary>
    /// Same read-and-negate toggle as sound, redrawn through onNotificationsChanged.
    /// </summary>
    public void OnClick_Notifications() {
        OptionsService.SetNotifications(!OptionsService.GetNotificationsEnabled());
    }

    public void OnClick_Language() {
        UIController.Instance.language.Show();
    }

    /// <summary>
    /// The dialog is shown before the confirm prompt; on confirm, achievements are unloaded first,
    /// then dialog.Show gets restorePurchaseTimeout and LoadGameAchievements, then the restore
    /// starts; on cancel the dialog opened here is hidden again.
    /// </summary>
    public void OnClick_RestorePurchase() {
        Debug.Log("Restore purchase");

		UIController.Instance.dialog.Show();

		GameController.Instance.ShowConfirmDialog(
			LanguageKeys.RESTORE_TITLE,
			LanguageKeys.RESTORE_BODY,
			(ok) => {
                if (ok) {

                    AchievementService.Instance.UnloadGameAchievements();

					UIController.Instance.dialog.Show(restorePurchaseTimeout, AchievementService.Instance.LoadGameAchievements);

                    BillingService.Instance.RestorePurchases();

                } else {
					UIController.Instance.dialog.Hide();
				}
			}
		);
    }

    /// <summary>
    /// The mail client opens only after the player confirms; the address comes from
    /// GameController.settings.
    /// </summary>
    public void OnClick_Support() {
        GameController.Instance.ShowConfirmDialog(
            LanguageKeys.SUPPORT_EMAIL_TITLE,
            LanguageKeys.SUPPORT_EMAIL_CONFIRM,
            (confirm) => {
                if (confirm) {
                    Application.OpenURL("mailto:" + GameController.settings.supportEmail);
                }
            }
        );
    }

    private void OptionsService_onSoundChanged(bool soundEnabled) {
        RefreshButtons();
    }

    private void OptionsService_onNotificationsChanged(bool notificationsEnabled) {
        RefreshButtons();
    }

    void OptionService_onBackgroundBrightnessChanged (BackgroundBrightness value) {
        RefreshButtons();
    }
    void OptionsService_onControlSenstivityChanged (ControlSensitivity sensitivity) {
        RefreshButtons();
    }

    /// <summary>
    /// The sound and reminder labels use their LanguageKeys entry as a string.Format pattern with
    /// LanguageKeys.ON or OFF inserted as argument {0}; brightness and sensitivity take a whole
    /// LanguageKeys string chosen by the current enum value.
    /// </summary>
    private void RefreshButtons() {
        soundButton.text.text = string.Format(
            LanguageKeys.SOUND_BUTTON,
            OptionsService.GetSound() ? LanguageKeys.ON : LanguageKeys.OFF
        );

        reminderButton.text.text = string.Format(
            LanguageKeys.REMINDER_BUTTON,
            OptionsService.GetNotificationsEnabled() ? LanguageKeys.ON : LanguageKeys.OFF
        );

        // Starts empty, so a brightness value not matched by a case below leaves the button text
        // blank.
        string brightnessText = string.Empty;

        switch (OptionsService.GetBackgroundBrightness()) {
            case BackgroundBrightness.Normal: brightnessText = LanguageKeys.BRIGHTNESS_NORMAL; break;
            case BackgroundBrightness.Dark: brightnessText = LanguageKeys.BRIGHTNESS_DARK; break;
            case BackgroundBrightness.Light: brightnessText = LanguageKeys.BRIGHTNESS_LIGHT; break;
        }

        backgroundBrightnessButton.text.text = brightnessText;

        string sensitivityText = string.Empty;

        // Maps each of the five sensitivity levels to its own label; any other value leaves
        // sensitivityText empty.
        switch (OptionsService.GetControlSensitivity()) {

            case ControlSensitivity.Lowest: sensitivityText = LanguageKeys.SENSITIVITY_LOWEST; break;
            case ControlSensitivity.Highest: sensitivityText = LanguageKeys.SENSITIVITY_HIGHEST; break;

            case ControlSensitivity.Normal: sensitivityText = LanguageKeys.SENSITIVITY_NORMAL; break;
            case ControlSensitivity.High: sensitivityText = LanguageKeys.SENSITIVITY_HIGH; break;
            case ControlSensitivity.Low: sensitivityText = LanguageKeys.SENSITIVITY_LOW; break;
        }

        controlSensitivityButton.text.text = sensitivityText;

    }

    private void Start() {
        
    }

    private void Update() {
        
    }
}
