/*
 * Asset describing one ship: its unlock and sale flags, its name, crossover link details, feature
 * text, theme, prefabs and backgrounds, and where its model sits in share images and in the shop.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShipData : ScriptableObject
{
    public string id;
    public bool isFree;
    public bool isSecret;
    public bool isStarterShip;
    public bool grantCoinDoubler;
    public bool allowFpsCamera;
    public bool isRandom;

    public string shipName;
    public bool localizeName;
    public bool isCrossover;
    public string crossOveriOSUrl;
    public string crossOverAndroidUrl;
    // the name of the app we want to inspire the user to download
    public string crossOverName;
    public Sprite crossOverIcon;

    public Color featureFontColour = Color.white;
    public string preUnlockFeature;
    public string postUnlockFeature;
    public string featureTag;

    public ThemeData theme;

    public GameObject shipPrefab;
    public GameObject thrusterPrefab;
    public List<BackgroundConfig> backgrounds;
    public GameObject bulletPrefab;
    public Color modelTint = Color.white;

    public Vector3 shareImagePosition;
    public Vector3 shareImageRotation;
    public Vector3 shareImageScale = Vector3.one;

    public Vector3 shopPosition;
    public Vector3 shopRotation;
    public Vector3 shopScale = Vector3.one;

    public string iOSProductId;
    public string androidProductId;

    /// <summary>
    /// Passes the name through LanguageController.Localise only when localizeName is set; otherwise
    /// it returns the name unchanged.
    /// </summary>
    public string displayName
    {
        get
        {
            if (localizeName)
            {
                return LanguageController.Localise(shipName);
            }
            return shipName;
        }
    }

    /// <summary>
    /// Returns the Android id on every platform and never reads the iOS id; crossOverUrl works the
    /// same way.
    /// </summary>
    public string productId
    {
        get
        {
            return androidProductId;
        }
    }

    public string crossOverUrl
    {
        get
        {
            return crossOverAndroidUrl;
        }
    }

    /// <summary>
    /// A ship counts as for sale only when that product id is non-empty.
    /// </summary>
    public bool isAvailableForSale
    {
        get
        {
            return !string.IsNullOrEmpty(productId);
        }
    }
}
