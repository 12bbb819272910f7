/*
 * Pooled enemy shot: Fire stores the firing enemy and launches the bullet at -90 degrees; touching
 * the ship returns it and hits the player, blaming that enemy.
 */
using UnityEngine;

public class EnemyBullet : Bullet
{
	public float lifetime = 5f;

	private Enemy source;

	public void Fire(Enemy source)
	{
		this.source = source;
		Launch(GameController.settings.enemy.invaderBulletSpeed, -90f, lifetime);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.GetComponent<PlayerShip>() != null)
		{
			PlayImpact();
			Return();
			PlayerController.Instance.Hit(source, PlayerDeathMethod.Shot);
		}
	}
}
