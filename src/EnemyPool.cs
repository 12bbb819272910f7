/*
 * Closes the generic ObjectPool over Enemy so pools can be added as components.
 */
using UnityEngine;

public class EnemyPool : ObjectPool<Enemy> 
{
}
