using UnityEngine;

public class UILanguageButton : MonoBehaviour
{
	public Language language;

	void OnClick()
	{
		LanguageController.Instance.SetLanguage(language);
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
