/*
 * An object tagged with a language; its group shows or hides it.
 */
using UnityEngine;

public class LanguageToggle : MonoBehaviour
{
    public Language language;
    public bool isDefault;

    public void Show(bool isShown)
    {
        gameObject.SetActive(isShown);
    }

	// Use this for initialization
	void Start()
	{
		

	}

}
