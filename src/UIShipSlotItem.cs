/*
 * Shows one ship in the shop. SetData spawns the ship's model under modelSpawn with its shop
 * position, rotation and scale. Refresh then tints the model by lock state and shows secretMarket
 * in its place for locked secret ships. Unlock reruns Refresh, fires a burst effect and plays the
 * unlock animation, while Select and Deselect only toggle the highlight tween. SetData must run
 * before Refresh or Unlock, since both read data.
 */
using UnityEngine;

public class UIShipSlotItem : MonoBehaviour {
	public ShipData data { get; private set; }
	
	public Transform modelSpawn;
	public UITweenToggle selectedTween;
	public GameObject secretMarket;
	
	public ShipUnlockAnimator unlockAnimator;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	public void SetData(ShipData shipData)
	{
		data = shipData;
		GameObject shipModel = ShipService.Instantiate(shipData, false, false);
		shipModel.transform.SetParent(modelSpawn, false);
		shipModel.transform.localPosition = shipData.shopPosition;
		shipModel.transform.localEulerAngles = shipData.shopRotation;
		shipModel.transform.localScale = shipData.shopScale;
		ShipService.DisableBanking(shipModel);
		
		Refresh();
	}
	
	public void Refresh()
	{
		bool unlocked = ShipService.Instance.isAvailableForPlay(data);
		
		MeshRenderer[] renderers = modelSpawn.transform.GetComponentsInChildren<MeshRenderer>(true);
		
		unlockAnimator.Reset();
		
		foreach (MeshRenderer renderer in renderers)
		{
			// Locked ships multiply the model tint by the shared locked tint, so a white tint
			// becomes exactly the locked tint; alpha is taken from the material's current color.
			Color tint = unlocked ? data.modelTint : data.modelTint * GameController.settings.shipLockedTint;
			renderer.material.color = new Color(tint.r, tint.g, tint.b, renderer.material.color.a); 
		}
		
		// A locked secret ship hides its whole model, so only the marker is visible.
		if (!unlocked && data.isSecret)
		{
			secretMarket.SetActive(true);
			modelSpawn.gameObject.SetActive(false);
		}
		else
		{
			secretMarket.SetActive(false);
			modelSpawn.gameObject.SetActive(true);
		}
	}
	
	public void Unlock()
	{
		Refresh();
		if (data.grantCoinDoubler)
		{
			// A coin-doubler ship gets the coin burst of 100; every other ship gets the plain
			// unlock burst.
			UIController.Instance.coinsplosion.Explode(modelSpawn.position, 100);
		}
		else
		{
			UIController.Instance.unlockspolsion.Explode(modelSpawn.position);
		}
		
		unlockAnimator.Play();
	}
	
	public void Select()
	{
		selectedTween.Show(false);
	}
	
	public void Deselect()
	{
		selectedTween.Hide(false);
	}
}
