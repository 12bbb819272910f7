/*
 * Closes the generic ObjectPool over PooledParticleSystem so it can be used as a component.
 */
using UnityEngine.UI;
using UnityEngine;

public class ParticleSystemPool : ObjectPool<PooledParticleSystem> 
{

}
