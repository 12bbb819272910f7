/*
 * Closes the generic ObjectPool over PlayerBullet so it can be used as a component.
 */
using UnityEngine;

public class PlayerBulletPool : ObjectPool<PlayerBullet> 
{

}
