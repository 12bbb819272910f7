/*
 * Slider action for previewing a ship. SetShip spawns the ship model under shipSpawn with the
 * ship's share scale and rotation. It then sets the label and buttons by whether a purchase is
 * offered and whether the store has a price. CompletePurchase switches to the owned state, with
 * the share button and an unlock effect, and Attract sets or clears blinking on every attracter.
 */
using UnityEngine;

public class UIPreviewSliderAction : UISliderAction, IAttractable
{
    public GameObject activeShip;
    public ShipData activeShipData { get; private set; }

    public Transform shipSpawn;
    public UITitleButton previewButton;
    public UITitleButton buyButton;
    public UITitleButton shareButton;
    public Unlocksplosion unlocksplosion;
    public UILabel previewActionLabel;

    public UIButtonAttract[] attracters;

    public void Attract(bool isAttracted)
    {
        foreach (UIButtonAttract attracter in attracters)
        {
            attracter.attract = isAttracted;
        }
    }

    /// <summary>
    /// After a purchase, preview and buy are hidden and share is shown. The unlock burst plays at
    /// its own position, together with the unlock sound.
    /// </summary>
    public void CompletePurchase()
    {
        previewButton.gameObject.SetActive(false);
        buyButton.gameObject.SetActive(false);
        shareButton.gameObject.SetActive(true);
        previewActionLabel.text = LanguageKeys.PREVIEW_OWNED;
        unlocksplosion.Explode(unlocksplosion.transform.position);
        AudioController.Instance.Unlock();
    }

    public void SetShip(ShipData shipData, bool offerBuy)
    {
        // The previous model is destroyed so only one preview exists at a time.
        if (activeShip != null)
        {
            Destroy(activeShip);
        }

        shareButton.gameObject.SetActive(false);
        activeShip = ShipService.Instantiate(shipData, false, false);
        activeShipData = shipData;
        activeShip.transform.SetParent(shipSpawn, false);
        activeShip.transform.localPosition = Vector3.zero;
        activeShip.transform.localScale = Vector3.one;
        // The model's own rotation is reset; its orientation comes from shipSpawn's
        // localEulerAngles, set below.
        activeShip.transform.rotation = Quaternion.identity;
        
        // The share scale and rotation go on the parent, so the model keeps unit scale and zero
        // local offset.
        shipSpawn.transform.localScale = shipData.shareImageScale;
        shipSpawn.transform.localEulerAngles = shipData.shareImageRotation;

        // There are three outcomes. An offer with a known product shows the buy button with its
        // price. An offer without billing data or without the product shows a disabled preview
        // button with PREVIEW_OVER. No offer shows an enabled preview button with PREVIEW_OFFER.
        if (offerBuy)
        {
            bool hasProduct = false;

            previewActionLabel.text = LanguageKeys.PREVIEW_BUY;
            previewButton.gameObject.SetActive(false);

            if (BillingService.Instance.hasData)
            {
                Prime31.IAPProduct product = BillingService.Instance.GetProduct(shipData.productId);

                if (product == null)
                {
                    Debug.LogWarning("Could not preview product id for " + shipData.id + " with product id " + shipData.productId);
                }
                else
                {
                    hasProduct = true;
                    buyButton.gameObject.SetActive(true);
                    // The label is the currency symbol followed by the price, so "$" and "0.99"
                    // give "$0.99".
                    buyButton.text.text = product.currencySymbol + product.price;
                }
            }

            // This covers both billing data not loaded yet and the product id not being found.
            if (!hasProduct)
            {
                buyButton.gameObject.SetActive(false);
                previewButton.gameObject.SetActive(true);
                previewButton.isEnabled = false;
                previewActionLabel.text = LanguageKeys.PREVIEW_OVER;
            }
        }
        else
        {
            previewActionLabel.text = LanguageKeys.PREVIEW_OFFER;
            buyButton.gameObject.SetActive(false);
            previewButton.gameObject.SetActive(true);
            previewButton.isEnabled = true;
        }
    }

    void Update()
    {

    }
}
