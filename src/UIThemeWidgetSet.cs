/*
 * A group of title widgets that is shown only for the themes listed in themes.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIThemeWidgetSet : MonoBehaviour {

    public List<ThemeData> themes;

	void Start () {
	
	}

    public void Show() {
        gameObject.SetActive(true);
    }

    public void Hide() {
        gameObject.SetActive(false);
    }
}
