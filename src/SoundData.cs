/*
 * Asset listing audio clip arrays per game event, such as player and invader shots, hits,
 * explosions, coin pickups, powerups, unlocks and secret progress; each event can hold several
 * clips.
 */
using UnityEngine;

public class SoundData : ScriptableObject
{
    public AudioClip[] playerShoot;
    public AudioClip[] playerShootHeavy;
    public AudioClip[] playerHit;
    public AudioClip[] playerExplosion;
    public AudioClip[] invaderShoot;
    public AudioClip[] invaderShootHeavy;
    public AudioClip[] invaderExplosion;
    public AudioClip[] coinCollect;
    public AudioClip[] coinsplosion;
    public AudioClip[] powerup;
    public AudioClip[] impact;
    public AudioClip[] unlock;
    public AudioClip[] unlockMiss;
    public AudioClip[] secretComplete;
    public AudioClip[] secretProgress;
}
