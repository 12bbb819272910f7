/*
 * Credits panel shown and hidden by toggling its GameObject; going back hides it and reopens the
 * shared options panel.
 */
using UnityEngine;

public class UICredits : MonoBehaviour
{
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
		UIController.Instance.options.Show();
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
}
