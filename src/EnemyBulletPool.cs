/*
 * Closes the generic ObjectPool over EnemyBullet so it can be used as a component.
 */
using UnityEngine.UI;
using UnityEngine;

public class EnemyBulletPool : ObjectPool<EnemyBullet> 
{

}
