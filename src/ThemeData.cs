/*
 * Asset for one visual theme. It holds the background choices, the bloom and interlacing switches,
 * the damage flash colour and a secret code type. It also holds the prefabs the theme uses for
 * enemies, shields, bullets, powerup containers, markers and each kind of powerup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ThemeData : ScriptableObject {
    /// <summary>
    /// Serializable, so the prefab set is stored and edited inline in the theme asset.
    /// </summary>
    [Serializable]
    public class Prefabs {
        public List<GameObject> invaders;
        public List<GameObject> brutes;
        public List<GameObject> motherships;
        public GameObject playerShield;
        public GameObject enemyShield;
        public GameObject enemyBullet;
        public GameObject playerBullet;

        public GameObject powerupContainer;
        public GameObject powerupMarker;
        public GameObject coinMarker;

        public GameObject powerupCoin;
        public GameObject powerupDoubleCoin;
        public GameObject powerupShield;
        public GameObject powerupRapidFire;
        public GameObject powerupSplitShot;
        public GameObject powerupTimeSlow;
        public GameObject powerupBigShot;
    }


    public BackgroundConfig[] backgrounds;
    public bool useBloom;
    public bool useInterlacing;
    public Color damageFlash = Color.red;
    public CodeEntryType secretCodeType;

    public Prefabs prefabs;
}
