/*
 * The player's ship in the scene: the loaded model sits under modelSpawnPoint, the shooter fires
 * through Fire, and the theme's shield model shows while a shield powerup is up.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerMovement))]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]
public class PlayerShip : MonoBehaviour
{
	public Transform modelSpawnPoint;
	public KickEffect kick;
	public Vector2 size = new Vector2(8f, 8f);

	private GameObject shield;

	void Awake()
	{
		GetComponent<BoxCollider2D>().size = size;
	}

	public void Fire(float speedPerBeat, int damage, float scale, bool overrideCollision, float lifetime, float angle, float randomRange)
	{
		PlayerBullet bullet = PoolManager.Instance.bullets.player.Get();
		bullet.transform.position = transform.position;
		bullet.Fire(speedPerBeat, damage, scale, overrideCollision, lifetime, angle + Random.Range(-randomRange, randomRange));
	}

	public void SetShield(GameObject newShield)
	{
		if(shield != null)
		{
			Destroy(shield);
		}

		shield = newShield;
		shield.transform.SetParent(modelSpawnPoint, false);
		shield.SetActive(false);
	}

	public void ShowShield(bool visible)
	{
		// the theme's shield arrives after the first ship is loaded
		if(shield != null)
		{
			shield.SetActive(visible);
		}
	}
}
