/*
 * Runs the ship shop. A selection change in shopList redraws the name, feature text, buttons and
 * icons for that ship. Playable ships get a select button, and locked ships get either a priced
 * buy button or a disabled locked button. Buying unlocks the current list item and opens the focus
 * panel with the share button set to attract attention. Selecting a different ship reloads the
 * game with it.
 */
using UnityEngine;

public class UIShop : MonoBehaviour {

    public UILabel shipName;
    public UILabel shipFeature;
    public UIShopList shopList;

    public UITitleButton selectButton;
    public UITitleButton shareButton;
    public UITitleButton buyButton;

    public UI2DSprite playIcon;
    public UI2DSprite lockedIcon;
    public UIUnlockCount unlockCount;

    public UITweenToggle focusPanel;
    public UIButtonAttract shareAttract;

    public GameObject crossOverInfo;
    public UILabel crossOverName;
    public UI2DSprite crossOverIcon;

    private bool hasStarted;

    /// <summary>
    /// Records the click and marks the crossover as clicked for the current ship before opening its
    /// crossOverUrl.
    /// </summary>
    public void OnClick_CrossOverDownload() {   
        AnalyticsService.CrossoverClick (shopList.current.data.id);
        ShipService.Instance.SetCrossoverClicked (shopList.current.data.id);

        UIController.Instance.OpenUrl (shopList.current.data.crossOverUrl);
    }

    private void Awake() {
        shopList.onShipSelect += shopList_onChange;
        shopList.onShipUnselect += shopList_onShipUnselect;
    }

    private void OnDestroy() {
        shopList.onShipSelect -= shopList_onChange;
        shopList.onShipUnselect -= shopList_onShipUnselect;
    }

    /// <summary>
    /// The first OnEnable runs before Start, so the hasStarted guard leaves the first selection to
    /// Start; every later activation re-selects the active ship and refreshes the unlock count.
    /// </summary>
    private void OnEnable() {
        if (!hasStarted) {
            return;
        }

        SelectActiveShip();
        unlockCount.Refresh();
    }

    private void shopList_onChange(ShipData ship) {
        Refresh(ship);
    }

    /// <summary>
    /// Deselecting the ship closes the focus panel opened after a purchase, stops the share attract
    /// and refreshes the current list item.
    /// </summary>
    private void shopList_onShipUnselect(ShipData ship) {
        if (focusPanel.isShown) {
            shareAttract.attract = false;
            focusPanel.Hide();
            shopList.current.Refresh();
        }
    }

    public void OnClick_Share() {
        UIController.Instance.share.ShowShip(shopList.current.data, () => SharingService.Instance.ShareShip(shopList.current.data));
    }

    /// <summary>
    /// Playable ships show their real name, post-unlock feature and select button, with share
    /// hidden for random ships and crossover info shown only for crossover ships; locked ships show
    /// the pre-unlock feature and, if secret, the secret placeholder name.
    /// </summary>
    private void Refresh(ShipData ship) {
        shipFeature.color = ship.featureFontColour;

        if (ShipService.Instance.isAvailableForPlay(ship)) {

            shipName.text = ship.displayName;
            shipFeature.text = LanguageController.Localise(ship.postUnlockFeature);

            buyButton.gameObject.SetActive(false);

            selectButton.gameObject.SetActive(true);
            selectButton.isEnabled = true;

            playIcon.gameObject.SetActive(true);
            lockedIcon.gameObject.SetActive(false);
            shareButton.gameObject.SetActive(!ship.isRandom);
            selectButton.text.text = LanguageKeys.SHIP_SELECT;

            if (ship.isCrossover) {
                crossOverInfo.SetActive(true);

                crossOverIcon.sprite2D = ship.crossOverIcon;
                crossOverName.text = ship.crossOverName;
            }
            else {
                crossOverInfo.SetActive(false);
            }
        } else {

            // Stays true unless a purchasable product is found, in which case the disabled locked
            // select button is replaced by the buy button.
            bool showSelectableButton = true;

			shipFeature.text = LanguageController.Localise(ship.preUnlockFeature);
			shipName.text = ship.isSecret ? LanguageKeys.SHIP_SECRET : ship.displayName;

            crossOverInfo.SetActive(false);

            // A price is shown only once billing data is available and the ship is for sale; a
            // missing product is logged and falls back to the locked button.
            if (BillingService.Instance.hasData && ship.isAvailableForSale) {

                var product = BillingService.Instance.GetProduct(ship.productId);

                if (product == null) {
                    Debug.LogWarning("Could not find product id for " + ship.id + " with product id " + ship.productId);
                } else {
                    showSelectableButton = false;

                    selectButton.gameObject.SetActive(false);

                    buyButton.gameObject.SetActive(true);
                    buyButton.text.text = product.currencySymbol + product.price;
                }
            }

            if (showSelectableButton) {
                buyButton.gameObject.SetActive(false);
                selectButton.gameObject.SetActive(true);
                selectButton.isEnabled = false;
                selectButton.text.text = LanguageKeys.SHIP_LOCKED;
            }

            // The play icon goes with the buy button and the locked icon goes with the disabled
            // select button.
            playIcon.gameObject.SetActive(!showSelectableButton);
            lockedIcon.gameObject.SetActive(showSelectableButton);
            shareButton.gameObject.SetActive(false);
        }
    }

    private void SelectActiveShip() {
        ShipData activeShip = ShipService.Instance.GetActiveShip();
        shopList.Select(activeShip, snap: true);
        Refresh(activeShip);
    }

    public void Show() {
        shipFeature.text = string.Empty;

        gameObject.SetActive(true);
        shareAttract.attract = false;

        AnalyticsService.ShipSelectOpen();

        focusPanel.Hide(instantly: true);
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Everything in the callback runs only if the purchase succeeds: the item is unlocked and the
    /// view redrawn as playable before the focus panel opens.
    /// </summary>
    public void OnClick_Buy() {

        ShipService.Instance.Buy(shopList.current.data, (ok) => {
            if (ok) {
                shareAttract.attract = true;
                ShipService.Instance.ResetPreviewSessionCounter();
                shopList.current.Unlock();
                Refresh(shopList.current.data);
                focusPanel.Show();
                unlockCount.Refresh();
                AudioController.Instance.Unlock();
            }
        });


    }

    public void OnClick_Back() {
        AnalyticsService.ShipSelectBack();
        Hide();
    }

    /// <summary>
    /// Comparing ids reloads the game only when a different ship is chosen; picking the active ship
    /// is counted as a back action.
    /// </summary>
    public void OnCick_Select() {
        Hide();

        ShipData ship = ShipService.Instance.GetActiveShip();

        if (ship.id != shopList.current.data.id) {
            GameController.Instance.ReloadGameWithNewShip(shopList.current.data);

            GameTriggers.ShipSelect(shopList.current.data);
            AnalyticsService.ShipSelectChange(ship.id);
        } else {
            AnalyticsService.ShipSelectBack();
        }
    }

    /// <summary>
    /// Performs the first selection, snapping to the active ship, and marks the shop started so
    /// later OnEnable calls repeat it.
    /// </summary>
    private void Start() {
        hasStarted = true;

        SelectActiveShip();
        unlockCount.Refresh();
    }

    private void Update() {
        
    }
}
