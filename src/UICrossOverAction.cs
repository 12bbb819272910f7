/*
 * Slider action that advertises another ship's crossover. SetData fills the icon, name, link and
 * id, and a click records it, sends analytics and opens the link through UIController.
 */
using UnityEngine;

public class UICrossOverAction : UISliderAction
{
	public UI2DSprite icon;
	public UILabel name;

	private string shipId;
	private string url;

	/// <summary>
	/// SetData must run first, or shipId and url are still null here.
	/// </summary>
	public void OnClick_Get()
	{
		ShipService.Instance.SetCrossoverClicked(shipId);
		AnalyticsService.CrossoverClick(shipId);
		UIController.Instance.OpenUrl(url);
	}

	// Use this for initialization
	void Start () {
	
	}

	public void SetData(ShipData data)
	{
		icon.sprite2D = data.crossOverIcon;
		name.text = data.crossOverName;
		url = data.crossOverUrl;
		shipId = data.id;
	}
}
