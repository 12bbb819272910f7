/*
 * Asset pairing an integer time with an integer reward.
 */
using UnityEngine;

public class MissionTier : ScriptableObject
{
    public int time;
    public int reward;
}
