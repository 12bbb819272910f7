/*
 * Scene-wide UI hub that holds references to every panel and effect. It exposes a few operations
 * that fan out to them: resetting for a new game, the powerup flash and icon, theme settings, and
 * opening a URL behind a dialog.
 */
using UnityEngine;
using System.Collections;

public class UIController : SingletonBehaviour<UIController>
{
	public GameObject dragHint;
	
	public UIStatusText statusText;
	public UIScore score;
    public UIFlash flash;
	public UIPowerupInfo powerupInfo;
    public UIShop shop;
    public UIOptions options;
    public UIMissions missions;
    public UILangauge language;
    public UICredits credits;
    public UIShare share;
	public UIGameOver gameOver;
    public UITitle title;
    public UIGift gift;
    public UIPrize prize;
    public UIPause pause;
    public UIDialog dialog;
    public UISecretUnlock secretUnlock;
    public UISecretUnlockEffect secretUnlockEffect;
    public UICodeEntryController codeEntry;
    public Coinsplosion coinsplosion;
    public Unlocksplosion unlockspolsion;
    public Unlocksplosion toobadsplision;

	public GameObject overlayInterlacing;
    public float textPixelDensity = 100f;

    public float powerupFlashTime = 0.2f;

    public void Reset()
    {
        // Reset only clears the floating score texts, through their controller.
        UIFloatyTextController.Instance.Reset();
    }

    // Use this for initialization
    void Start ()
	{
        
	}

    /// <summary>
    /// Hides the shop and options, hides the pause button and clears the powerup icons. It does not
    /// touch the other panels.
    /// </summary>
    public void ResetForNewGame()
    {
        shop.Hide();
        options.Hide();
        pause.ShowButton(false);
        powerupInfo.ClearPowerups();
    }

	public void ShowPowerup(PowerupEffect effect)
	{
		// The flash uses the effect's own collect colour for powerupFlashTime, 0.2 s by default.
		flash.Show(effect.collectFlashColour, powerupFlashTime);
        powerupInfo.Show(effect);
    }

    public void ClearPowerups()
    {
        powerupInfo.ClearPowerups();
    }

	public void EnableOverlayInterlacing(bool isEnabled)
	{
		overlayInterlacing.SetActive(isEnabled);
	}

    public void OpenUrl(string url)
    {
        // Opening is deferred to a coroutine so a dialog can appear first.
        StartCoroutine(doOpenUrl(url));
    }

    IEnumerator doOpenUrl(string url)
    {
        // The dialog lasts 3 s and the URL opens after 1 s, so the dialog is still showing when
        // the app switches away.
        UIController.Instance.dialog.Show(3f, null); //basically to cover up the transition
        yield return new WaitForSeconds(1f);
        Application.OpenURL(url);
    }

    /// <summary>
    /// Applies the theme's interlacing flag to the overlay and passes the theme on to the title.
    /// </summary>
    public void ApplyThemeSettings(ThemeData theme)
    {
        EnableOverlayInterlacing(theme.useInterlacing);
        title.UpdateThemeSettings(theme);
    }
}
