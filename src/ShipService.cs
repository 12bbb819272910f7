/*
 * Answers questions about the ships listed in the game settings' libraries: which are unlocked,
 * playable, winnable or purchasable, how many fall into each group, and which to offer as a
 * preview, a random pick or a crossover link. Lookups, counts and GetAllShips only consider
 * libraries whose enabled flag is set, but GetRandomShip walks every library. It also instantiates
 * ship models and runs purchases through a confirm dialog and the billing service. A ship is
 * unlocked when billing reports a completed purchase with a matching product id. Preview and
 * new-ship selections are held only in memory, while the counters other than crossover live in the
 * player profile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ShipService : SingletonBehaviour<ShipService> {
	/// <summary>
	/// Crossover countdowns per ship id exist only in memory, so they start over on each run.
	/// </summary>
	Dictionary<string, int> crossoverShowCounter = new Dictionary<string, int>();
	public ShipDebris shipDebrisPrefab;

	ShipData activePreviewShip;
	ShipData activeNewShip;

	private IEnumerator delayCallback(float delay, System.Action callback) {
		yield return new WaitForSeconds(delay);
		callback();
	}

	public List<ShipLibrary> library {
		get {
			return GameController.settings.ships;
		}
	}

	/// <summary>
	/// Only the first enabled-library ship with this product id is unlocked. If no ship matches,
	/// nothing happens.
	/// </summary>
	private void OnPurchaseComplete(string productId) {
		Debug.Log("Purchased " + productId);
		var allShips = GetAllShips();
		for (var i = 0; i < allShips.Count; ++i) {
			var ship = allShips[i];
			if (ship.productId == productId) {
				Unlock(ship, true);
				break;
			}
		}
	}

	private void Start() {
		BillingService.Instance.onPurchaseComplete += this.OnPurchaseComplete;
	}

	public void Unlock(ShipData ship, bool wasPurchased) {
		PlayerProfile.Unlock(ship, wasPurchased);
		GameTriggers.ShipUnlock(ship);
	}

	public bool isUnlocked(ShipData ship) {
		return PlayerProfile.isUnlocked(ship);
	}

	/// <summary>
	/// A ship is playable when the settings unlock everything, when it is free, or when the profile
	/// has it unlocked.
	/// </summary>
	public bool isAvailableForPlay(ShipData ship) {
		return GameController.settings.unlockAll || ship.isFree || PlayerProfile.isUnlocked(ship);
	}

	public bool canWin(ShipData ship) {
		// A ship counts as winnable only if it is not random, not free, not secret, does not grant
		// the coin doubler, and was not bought.
		return !ship.isRandom && !ship.isFree && !ship.isSecret && !ship.grantCoinDoubler && !PlayerProfile.wasPurchased(ship);
	}

	public bool isUnlockable(ShipData ship) {
		return !ship.isRandom && !ship.isFree;
	}

	public static string GetShareImage(ShipData ship) {
		// Both the screenshot generator, which writes the image, and SharingService, which reads
		// it, use this path.
		return Application.streamingAssetsPath + "/ShipShareImages/" + ship.id + ".png";
	}

	private void IncrementPreviewSessionCounter() {
		PlayerProfile.SetShipPreviewSessionCounter(PlayerProfile.GetShipPreviewSessionCounter() + 1);
	}

	public void ResetPreviewSessionCounter() {
		PlayerProfile.SetShipPreviewSessionCounter(0);
	}

	public ShipData GetNewPreviewShip() {
		// Preview candidates are winnable ships the player cannot yet play. The method returns
		// null when there are none.
		var ships = this.GetAllShips().Where(s => this.canWin(s) && !this.isAvailableForPlay(s)).ToList();
		if (ships.Count > 0) {
			return ships[UnityEngine.Random.Range(0, ships.Count)];
		}
		return null;
	}

	public bool HasActivePreviewShip() {
		return this.activePreviewShip != null;
	}

	public void SetActivePreviewShip(ShipData ship) {
		this.activePreviewShip = ship;
	}

	public ShipData GetActivePreviewShip() {
		return this.activePreviewShip;
	}
	
	public void ClearActivePreviewShip() {
		this.activePreviewShip = null;
	}
	
	public bool HasActiveNewShip() {
		return this.activeNewShip != null;
	}
	
	public void SetActiveNewShip(ShipData ship) {
		this.activeNewShip = ship;
	}
	
	public ShipData GetActiveNewShip() {
		return this.activeNewShip;
	}
	
	public void ClearActiveNewShip() {
		this.activeNewShip = null;
	}

	public ShipData GetRandomShip() {
		var availableShips = new List<ShipData>();
		foreach (var lib in GameController.settings.ships) {
			// Random-ship entries are excluded so that the pick is always a concrete ship. If
			// nothing qualifies, the method falls back to the active ship.
			availableShips.AddRange(lib.ships.Where(s => isAvailableForPlay(s) && !s.isRandom));
		}
		if (availableShips.Count == 0) {
			Debug.LogError("Could not find a valid random ship, just returning the active ship");
			return GetActiveShip();
		}
		return availableShips[Random.Range(0, availableShips.Count)];
	}

	public void SetCrossoverClicked(string shipId) {
		PlayerProfile.SetCrossoverClicked(shipId);
	}

	/// <summary>
	/// A ship whose crossover link was clicked is never offered again. Otherwise this is a
	/// countdown. With a rate of 3, the first call goes 0 to -1 and returns true, setting the
	/// counter to 3. The next calls go 3 to 2 (false), 2 to 1 (false), then 1 to 0 (true). So the
	/// link is offered on calls 1, 4, 7 and so on.
	/// </summary>
	public bool ShouldOfferCrossOverLink(ShipData ship) {
		if (PlayerProfile.HasClickedCrossover(ship.id)) {
			return false;
		}
		if (!crossoverShowCounter.ContainsKey(ship.id)) {
			crossoverShowCounter[ship.id] = 0;
		}
		var c = crossoverShowCounter[ship.id];
		--c;
		if (c <= 0) {
			crossoverShowCounter[ship.id] = GameController.settings.crossoverLinkRate;
			return true;
		}
		crossoverShowCounter[ship.id] = c;
		return false;
	}

	public bool ShouldOfferPreview() {
		var count = PlayerProfile.GetShipPreviewSessionCounter();
		// With a rate of 3, the stored count goes 0 to 1 (false), then 1 to 2 (false), then 2
		// meets 2, resets and returns true. That makes every third call an offer.
		if (count >= GameController.settings.previewSessionRate - 1) {
			this.ResetPreviewSessionCounter();
			return true;
		}
		this.IncrementPreviewSessionCounter();
		return false;
	}

	public bool ShouldOfferPreviewPurchase() {
		if (this.HasActivePreviewShip()) {
			return true;
		}

		return false;
	}

	public ShipData GetActiveShip() {
		var shipId = PlayerProfile.GetActiveShipID();
		ShipData ship = null;
		if (!string.IsNullOrEmpty(shipId)) {
			ship = GetShip(shipId);
		}
		// When the stored id is empty or not found in an enabled library, the default ship is used
		// and saved as active.
		if (ship == null) {
			ship = GameController.settings.defaultShip;
			this.SetActiveShip(ship);
			shipId = ship.id;
		}
		return ship;
	}

	public static void DisableBanking(GameObject ship) {
		var bankingEffects = ship.GetComponentsInChildren<BankEffect>(true);
		foreach (var effect in bankingEffects) {
			effect.enabled = false;
		}
	}

	/// <summary>
	/// The tint replaces each renderer's RGB but keeps that material's alpha, and accessing
	/// renderer.material gives each renderer its own material instance. Thrusters are spawned only
	/// when requested and a thruster prefab exists, one per spawn point, parented to that spawn
	/// point.
	/// </summary>
	public static GameObject Instantiate(ShipData ship, bool attachThrusters, bool enableGameEffects) {
		var shipModel = GameObject.Instantiate(ship.shipPrefab);
		var renderers = shipModel.transform.GetComponentsInChildren<MeshRenderer>();
		foreach (var renderer in renderers) {
			renderer.material.color = new Color(ship.modelTint.r, ship.modelTint.g, ship.modelTint.b, renderer.material.color.a);
		}
		if (attachThrusters && ship.thrusterPrefab != null) {
			var spawnPoints = shipModel.transform.GetComponentsInChildren<ThrusterSpawnPoint>();
			foreach (var spawnPoint in spawnPoints) {
				var thruster = GameObject.Instantiate(ship.thrusterPrefab, spawnPoint.transform.position, spawnPoint.transform.rotation) as GameObject;
				thruster.transform.SetParent(spawnPoint.transform);
			}
		}
	
		// Inactive children are included so that effects switched off earlier can be switched back
		// on.
		var gameEffects = shipModel.transform.GetComponentsInChildren<ShipGameEffect>(true);
		foreach (var effect in gameEffects) {
			effect.gameObject.SetActive(enableGameEffects);
		}
  
		shipModel.transform.localPosition = Vector3.zero;
		shipModel.transform.localRotation = Quaternion.identity;
		
		return shipModel;
	}

	public void SetActiveShip(ShipData ship) {
		PlayerProfile.SetActiveShip(ship);
	}

	/// <summary>
	/// Returns the first ship with the id in an enabled library, or null if there is none.
	/// </summary>
	private ShipData GetShip(string id) {
		for (var i = 0; i < library.Count; i++) {
			var lib = library[i];
			if (!lib.enabled) {
				continue;
			}
			for (var j = 0; j < lib.ships.Count; ++j) {
				var ship = lib.ships[j];
				if (ship.id == id) {
					return ship;
				}
			}
		}
		return null;
	}

	private void Update() {
	}

	public int GetTotalShipCount() {
		return this.library.Where(l => l.enabled).Sum(l => l.ships.Where(s => !s.isRandom).Count());
	}

	public int GetAvailableShipCount() {
		return this.library.Where(l => l.enabled).Sum(l => l.ships.Where(s => !s.isRandom && this.isAvailableForPlay(s)).Count());
	}

	public int GetUnlockShipCount(bool secretOnly) {
		// With secretOnly set, only secret ships are counted. Otherwise every unlocked ship that
		// is neither random nor free is counted.
		return this.library.Where(l => l.enabled).Sum(l => l.ships.Where(s => (!secretOnly || s.isSecret) && this.isUnlockable(s) && isUnlocked(s)).Count());
	}

	public bool AllShipsWon() {
		// True when no enabled ship is both winnable and still locked, including when no winnable
		// ships exist at all.
		return !this.library.Where(l => l.enabled).Any(l => l.ships.Any(s => !this.isUnlocked(s) && this.canWin(s)));
	}

	public List<ShipData> GetAllShips() {
		var allShips = new List<ShipData>();
		foreach (var library in this.library.Where(l => l.enabled)) {
			allShips.AddRange(library.ships);
		}
		return allShips;
	}

	public List<ShipData> GetUnlockableFeatureShips(string featureTagFilter = null) {
		var ships = new List<ShipData>();
		var allShips = this.GetAllShips();
		for (var i = 0; i < allShips.Count; i++) {
			var ship = allShips[i];
			// Only ships with a feature tag that are winnable but not yet playable qualify. A null
			// or empty filter keeps all of them, otherwise only exact tag matches are kept.
			if (!string.IsNullOrEmpty(ship.featureTag) && this.canWin(ship) && !this.isAvailableForPlay(ship)) {
				if (string.IsNullOrEmpty(featureTagFilter)) {
					ships.Add(ship);
				} else if (featureTagFilter == ship.featureTag) {
					ships.Add(ship);
				}
			}
		}
		return ships;
	}

	public bool IsSecretShipRewarded(ShipSecret secret) {
		return PlayerProfile.IsSecretRewaded(secret);
	}

	public void RewardSecret(ShipSecret secret) {
		PlayerProfile.SetSecretRewarded(secret);
		// The secret is marked as rewarded before the unlock, and the unlock is recorded as not
		// purchased.
		this.Unlock(secret.ship, false);
	}

	/// <summary>
	/// Missing product data, an unknown product or a declined confirmation each call the callback
	/// with false right away. After a confirmed purchase, analytics records cancel, failure or
	/// completion. A success also marks the ship as the active new ship.
	/// </summary>
	public void Buy(ShipData ship, System.Action<bool> callback = null) {
		if (BillingService.Instance.hasData) {
			var productData = BillingService.Instance.GetProduct(ship.productId);
			if (productData != null) {
				AnalyticsService.StartPurchase(ship.id);
				GameController.Instance.ShowConfirmDialog(
					string.Format(LanguageKeys.PURCHASE_DIALOG_TITLE, ship.displayName),
					string.Format(LanguageKeys.PURCHASE_DIALOG_BODY, ship.displayName, productData.currencySymbol, productData.price),
					delegate(bool yes) {
						if (yes) {
							AnalyticsService.ConfirmPurchase(ship.id);
							UIController.Instance.dialog.Show();
							BillingService.Instance.Purchase(productData, false, delegate(
								bool success, string error, Prime31.IAPProduct product,
								string receipt) {
								if (!success) {
									if (BillingService.isCancelError(error)) {
										AnalyticsService.CancelPurchase(ship.id);
										Debug.Log("User cancelled purchase of " + ship.id);
									} else {
										AnalyticsService.FailPurchase(ship.id);
										Debug.LogError("Purchase failed with product ID " + productData.productId + " and error " + error);
										GameController.Instance.ShowDialog(LanguageKeys.PURCHASE_ERROR_TITLE, LanguageKeys.PURCHASE_ERROR_BODY,
											LanguageKeys.OK);
									}
								} else {
									AnalyticsService.CompletePurchase(ship.id, productData.currencyCode, productData.price, receipt);
									this.SetActiveNewShip(ship);
									Debug.Log("Purchase successful");
								}
								if (callback != null) {
									// The dialog is hidden and the callback fired only after
									// purchaseCallbackDelay seconds. Without a callback, the
									// dialog is hidden at once.
									this.StartCoroutine(this.delayCallback(this.purchaseCallbackDelay, () => {
										UIController.Instance.dialog.Hide();
										callback(success);
									}));
								} else {
									UIController.Instance.dialog.Hide();
								}
							});
						} else {
							AnalyticsService.CancelPurchase(ship.id);
							Debug.Log("Purchase cancelled");
							if (callback != null) {
								callback(false);
							}
						}
					});
			} else {
				Debug.LogWarning("Could not find product ID " + ship.productId);
				if (callback != null) {
					callback(false);
				}
			}
		} else {
			Debug.LogWarning("No product data available");
			if (callback != null) {
				callback(false);
			}
		}
	}

	public float purchaseCallbackDelay = 1f;
}
