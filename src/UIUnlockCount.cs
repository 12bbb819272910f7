/*
 * Refresh writes playable ships over total ships, such as 3/12; nothing here calls it, so callers
 * must.
 */
using UnityEngine;

public class UIUnlockCount : MonoBehaviour {

	public UILabel text;	
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void Refresh()
	{
		int all = ShipService.Instance.GetTotalShipCount();
		int available = ShipService.Instance.GetAvailableShipCount();
		
		text.text = string.Format("{0}/{1}", available, all);
	}
}
