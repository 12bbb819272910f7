/*
 * Base component whose subclasses each build a Wave from an origin point.
 */
using UnityEngine;

public abstract class WaveData : MonoBehaviour
{
	public abstract Wave Build(Vector3 originPoint);
}
