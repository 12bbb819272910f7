/*
 * Drives the share panel: ShowShip loads the ship's share image asynchronously, while ShowGameOver
 * uses the screenshot RenderTexture. In both cases the image tween stays hidden until a texture is
 * assigned. The confirm click runs the caller's share action once; back and confirm both close
 * through Hide.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIShare : MonoBehaviour {

    public UITweenToggle imageTween;
    private Action shareCallback;

    public RenderTexture screenshotTexture;
    public UITexture shareTexture;

    private void SetScreenshot() {
        shareTexture.mainTexture = screenshotTexture;
        imageTween.Show(instantly: false);
    }

    private void SetShipImage(ShipData ship) {
        StartCoroutine(loadImage(ship));
    }

    private IEnumerator loadImage(ShipData ship) {
        string imageLocation = ShipService.GetShareImage(ship);
        Debug.Log("Loading share image from " + imageLocation);
        WWW www = new WWW(imageLocation);

        // Waits for the download to finish before the texture is read.
        yield return www;

        // Destroys the previously downloaded texture before it is replaced, but never the shared
        // screenshot RenderTexture, which ShowGameOver reuses.
        if (shareTexture.mainTexture != screenshotTexture) Destroy(shareTexture.mainTexture);
        shareTexture.mainTexture = www.texture;
        www.Dispose();
        imageTween.Show(instantly: false);
    }

    public void OnClick_Back() {
        AnalyticsService.CancelShare();
        Hide();
    }

    /// <summary>
    /// The callback is cleared before it is invoked, so a second click cannot share twice.
    /// </summary>
    public void OnClick_Share() {
        if (shareCallback != null) {
            Action cb = shareCallback;
            shareCallback = null;
            cb();
        }

        AnalyticsService.ConfirmShare();
        Hide();
    }

    private void Show(Action callback) {
        shareCallback = callback;
        gameObject.SetActive(true);
        imageTween.Hide(instantly: true);
    }

    /// <summary>
    /// Stopping the coroutines keeps a pending download from showing its image on a closed panel.
    /// </summary>
    private void Hide() {
        shareCallback = null;
        imageTween.Hide(instantly: true);
        StopAllCoroutines();
        gameObject.SetActive(false);
    }

    private void Start() {
        
    }

    public void ShowShip(ShipData ship, Action callback) {
        AnalyticsService.StartShareShip(ship.id);
        Show(callback);
        SetShipImage(ship);
    }

    public void ShowGameOver(ShipData ship, Action callback) {
        AnalyticsService.StartShareGameOver(ship.id);
        Show(callback);
        SetScreenshot();
    }
}
