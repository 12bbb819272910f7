/*
 * Language panel shown and hidden by toggling its GameObject; back simply hides it.
 */
using UnityEngine;

public class UILangauge : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}

	public void Show()
	{
		this.gameObject.SetActive(true);
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	public void OnClick_Back()
	{
		Hide();
	}
}
