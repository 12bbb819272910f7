/*
 * Shows a newly unlocked secret ship: Show spawns its model at spawnPoint using the ship's shop
 * position, rotation and scale, and shows its name. Hide destroys the model and clears both
 * references, and share passes the shown ship to UIShare.
 */
using UnityEngine;

public class UISecretUnlock : MonoBehaviour {
    public Transform spawnPoint;

    public GameObject currentShip;
    public ShipData currentShipData;

    public UILabel shipName;

    private void Start() {
        
    }

    private void Update() {
        
    }

    public void Show(ShipData ship) {
        gameObject.SetActive(true);

        currentShip = ShipService.Instantiate(ship, false, false);
        currentShip.transform.SetParent(spawnPoint, worldPositionStays: false);
        currentShip.transform.localPosition = ship.shopPosition;
        currentShip.transform.localEulerAngles = ship.shopRotation;
        currentShip.transform.localScale = ship.shopScale;
        ShipService.DisableBanking(currentShip);

        shipName.text = ship.displayName;

        currentShipData = ship;
    }

    /// <summary>
    /// Destroys the model Show created and drops the ship data, so a later share click cannot reach
    /// the ship after the panel has closed.
    /// </summary>
    public void Hide() {
        Destroy(currentShip);
        currentShip = null;
        currentShipData = null;

        gameObject.SetActive(false);
    }

    public void OnClick_Play() {
        Hide();
    }

    public void OnClick_Share() {
        UIController.Instance.share.ShowShip(currentShipData, () => SharingService.Instance.ShareShip(currentShipData));
    }
}
