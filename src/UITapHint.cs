/*
 * Shows the hint while a watched prize or gift is unclaimed, rechecking whenever enabled, and
 * hides itself once the parent button is clicked.
 */
using UnityEngine;

public class UITapHint : MonoBehaviour {
	public GameObject hint;
	public bool collectPrize;
	public bool collectGift;
	
	void Start () {
		UIButton button = GetComponentInParent<UIButton>();
		if (button != null)
		{
			button.onClick.Add (new EventDelegate(OnClickSource));
		}
		
		Refresh();
	}
	
	void OnClickSource()
	{
		gameObject.SetActive(false);
	}
	
	void OnEnable()
	{
		Refresh();
	}
	
	void Refresh()
	{
		bool showHint = collectPrize && !PlayerProfile.HasClaimedPrize;
		// && binds tighter than ||, so this reads showHint || (collectGift && gift unclaimed).
		showHint = showHint || collectGift && !PlayerProfile.HasClaimedGift();
		hint.SetActive(showHint);
	}
}
