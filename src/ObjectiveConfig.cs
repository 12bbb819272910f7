/*
 * Serializable base for objective settings; each subclass builds its runtime Objective.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class ObjectiveConfig
{
    public abstract Objective ToObjective();
}
