/*
 * Shows powerup state. The slider follows the player's powerupNormal every frame. Icons in the
 * grid whose type matches a collected effect are shown, and ClearPowerups hides them all.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPowerupInfo : MonoBehaviour
{
    public UIPowerupSlider slider;
    public UIGrid iconGrid;

    private List<UIPowerupIcon> icons = new List<UIPowerupIcon>();

    void Awake()
    {
        // Inactive children are included, since icons start hidden and are switched on later.
        icons = new List<UIPowerupIcon>(iconGrid.gameObject.GetComponentsInChildren<UIPowerupIcon>(true));
    }

    // Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        slider.value = PlayerController.Instance.powerupNormal;
	}

    public void ClearPowerups()
    {
        foreach (var icon in icons)
        {
            icon.gameObject.SetActive(false);
        }

        // The grid is repositioned so the remaining visible icons close ranks.
        iconGrid.repositionNow = true;
    }

	public void Show(PowerupEffect effect)
	{      
        foreach (var icon in icons)
        {
            // Every icon with a matching type is shown. If no icon matches, nothing changes.
            if (icon.effectType == effect.type)
            {
                icon.gameObject.SetActive(true);
                iconGrid.repositionNow = true;
            }
        }
    }
}
