/*
 * Runs the prize screen. Show opens it with only the claim button in the grid. A claim click plays
 * the machine animation and then claims a ship from PrizeService. The claimed ship model is
 * spawned at prizeSpawnPoint, and the play and share slots appear. Close hides the screen,
 * destroys the model and hands the completion callback either the last claimed ship (play) or null
 * (back).
 */
using UnityEngine;
using System;

public class UIPrize : MonoBehaviour {

    public UIGrid buttonGrid;
    public UITitleButton playButton;
    public UITitleButton claimButton;
    public UITitleButton shareButton;

    public UILabel resultText;

    public GameObject playButtonGridSlot;
    public GameObject claimButtonGridSlot;
    public GameObject shareButtonGridSlot;

    public UIPrizeAnimator prizeAnimator;
    public GameObject currentPrize;

    public Transform prizeSpawnPoint;
    public UILabel prizeName;

    private Action<ShipData> completeCallback;
    private GameObject currentShipModel;
    private ShipData currentShipData;

    /// <summary>
    /// Passes the most recently claimed ship to the caller's callback; this button only becomes
    /// visible after a claim has set currentShipData.
    /// </summary>
    public void OnClick_Play() {
        AnalyticsService.PrizePlay(currentShipData.id);
        Close(currentShipData);
    }

    /// <summary>
    /// Ignores clicks while the exploder animation is running, so one claim cannot be started
    /// twice.
    /// </summary>
    public void OnClick_Claim() {
        if (prizeAnimator.isAnimating) {
            return;
        }

        prizeAnimator.Reset();
        prizeAnimator.machine.gameObject.SetActive(true);

        resultText.text = string.Empty;
        prizeName.text = string.Empty;

        // Removes the model of any earlier claim in this session before the next one is revealed.
        if (currentShipModel != null) {
            Destroy(currentShipModel);
        }


        // Everything below runs only after the claim animation finishes; ClaimPrize reports
        // through isNew whether the ship is a new unlock, which picks the analytics event, sound,
        // result text and whether the unlock explosion plays.
        prizeAnimator.AnimateClaim(() => {

            AnalyticsService.PrizeClaim(GameController.settings.prizeCost);

            prizeAnimator.machine.gameObject.SetActive(false);

            bool isNew;
            currentShipData = PrizeService.Instance.ClaimPrize(out isNew);

            if (isNew) {
                AnalyticsService.PrizeWin(currentShipData.id);
                AudioController.Instance.Unlock();
                resultText.text = LanguageKeys.PRIZE_RESULT_NEW;
                ShipService.Instance.ResetPreviewSessionCounter();
            } else {
                AnalyticsService.PrizeLose(currentShipData.id);
                AudioController.Instance.UnlockMiss();
                resultText.text = LanguageKeys.PRIZE_RESULT_NOT_NEW;
            }

            prizeName.text = currentShipData.displayName;

            currentShipModel = ShipService.Instantiate(currentShipData, false, false);
            currentShipModel.transform.SetParent(prizeSpawnPoint, worldPositionStays: false);
            currentShipModel.transform.localPosition = currentShipData.shopPosition;
            currentShipModel.transform.localEulerAngles = currentShipData.shopRotation;
            currentShipModel.transform.localScale = currentShipData.shopScale;

            ShipService.DisableBanking(currentShipModel);

            currentPrize.SetActive(true);

            prizeAnimator.AnimateUnlock(isNew);

            // The claim button stays available only while the player can pay for another prize and
            // some ship is still left to win.
            claimButtonGridSlot.SetActive(PrizeService.Instance.CanAffordPrize()
                                                && !PrizeService.Instance.HasWonEverything());

            playButtonGridSlot.SetActive(true);
            shareButtonGridSlot.SetActive(true);
            buttonGrid.Reposition();
        });
    }

    public void OnClick_Share() {
        UIController.Instance.share.ShowShip(currentShipData,() => SharingService.Instance.ShareShip(currentShipData));
    }

    public void OnClick_Back() {
        AnalyticsService.PrizeBack();

        prizeAnimator.Reset();
        Close();
    }

    /// <summary>
    /// Resets the screen to its pre-claim state: machine visible, no prize, only the claim slot
    /// shown, and the grid repositioned so the lone button is laid out again.
    /// </summary>
    public void Show(Action<ShipData> callback) {
        gameObject.SetActive(true);
        prizeAnimator.machine.gameObject.SetActive(true);

        currentPrize.SetActive(false);

        completeCallback = callback;

        claimButton.text.text = string.Format("{0}", GameController.settings.prizeCost);

        claimButtonGridSlot.SetActive(true);
        playButtonGridSlot.SetActive(false);
        shareButtonGridSlot.SetActive(false);

        resultText.text = string.Empty;

        buttonGrid.Reposition();

        AnalyticsService.PrizeOpen(PlayerProfile.GetCoins());
    }

    private void CleanUp() {
        if (currentShipModel != null) {
            Destroy(currentShipModel);
            currentShipModel = null;
        }

        currentShipModel = null;
    }

    /// <summary>
    /// The callback is cleared before it is invoked, so it runs at most once per Show even if Close
    /// is reached again from inside it.
    /// </summary>
    private void Close(ShipData newShip = null) {
        gameObject.SetActive(false);

        CleanUp();

        if (completeCallback != null) {
            Action<ShipData> cb = completeCallback;
            completeCallback = null;
            cb(newShip);
        }
    }

    private void Start() {
        
    }

    private void Update() {
    }
}
