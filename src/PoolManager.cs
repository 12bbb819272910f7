/*
 * Singleton that owns the gameplay object pools, grouped into serializable powerup, enemy, bullet
 * and particle sets wired in the inspector. On a theme change, each group's SetPrefabs rebuilds
 * what its pools produce. Powerup and bullet pools get a shared base prefab plus a callback that
 * adds the theme's models. Enemy pools are destroyed and recreated, one per theme prefab.
 * ReturnAll sends every active object in every group back to its pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PoolManager : SingletonBehaviour<PoolManager> 
{
	[Serializable] 
	public class PowerupPools
	{
		public PowerupPool rapidFire;
		public PowerupPool shield;
		public PowerupPool timeSlow;
		public PowerupPool coin;
		public PowerupPool doubleCoin;
		public PowerupPool splitShot;
		public PowerupPool bigShot;

		/// <summary>
		/// Filled by SetPrefabs. GetPool must not be called before that, or the lookup throws
		/// KeyNotFoundException.
		/// </summary>
		private Dictionary<PowerupType, PowerupPool> pools = new Dictionary<PowerupType, PowerupPool>();

		public void ReturnAll()
		{
			// Reaches the seven pools through the singleton instance rather than this object's own
			// fields.
			PoolManager.Instance.powerups.rapidFire.ReturnAll();
			PoolManager.Instance.powerups.shield.ReturnAll();
			PoolManager.Instance.powerups.timeSlow.ReturnAll();
			PoolManager.Instance.powerups.coin.ReturnAll();
			PoolManager.Instance.powerups.doubleCoin.ReturnAll();
			PoolManager.Instance.powerups.splitShot.ReturnAll();
			PoolManager.Instance.powerups.bigShot.ReturnAll();
		}

		private void SetPoolData(PowerupPool pool, GameObject container, GameObject icon, PowerupEffect effect)
		{
			// Every pool shares the one base prefab. The callback runs on each entity the pool
			// creates and attaches the container, icon and effect, passing the effect's
			// hideContainer flag.
			pool.SetPrefab(GameController.settings.gamePrefabs.powerup, delegate(Powerup entity)
			{
				entity.InstantiateModels(container, icon, effect.hideContainer);
				entity.effect = effect;
			});
		}

		public void SetPrefabs(ThemeData theme)
		{
			// Clearing first lets repeated theme changes rebuild the map without stale entries.
			pools.Clear();
			pools[PowerupType.RapidFire] = rapidFire;
			pools[PowerupType.Shield] = shield;
			pools[PowerupType.SplitShot] = splitShot;
			pools[PowerupType.TimeSlow] = timeSlow;
			pools[PowerupType.Coin] = coin;
			pools[PowerupType.DoubleCoin] = doubleCoin;
			pools[PowerupType.BigShot] = bigShot;

			SetPoolData(rapidFire, theme.prefabs.powerupContainer, theme.prefabs.powerupRapidFire, GameController.settings.powerups.effects.rapidFire);
			SetPoolData(shield, theme.prefabs.powerupContainer, theme.prefabs.powerupShield, GameController.settings.powerups.effects.shield);
			SetPoolData(splitShot, theme.prefabs.powerupContainer, theme.prefabs.powerupSplitShot, GameController.settings.powerups.effects.splitShot);
			SetPoolData(bigShot, theme.prefabs.powerupContainer, theme.prefabs.powerupBigShot, GameController.settings.powerups.effects.bigShot);
			SetPoolData(timeSlow, theme.prefabs.powerupContainer, theme.prefabs.powerupTimeSlow, GameController.settings.powerups.effects.timeSlow);
			SetPoolData(coin, theme.prefabs.powerupContainer, theme.prefabs.powerupCoin, GameController.settings.powerups.effects.coin);
			SetPoolData(doubleCoin, theme.prefabs.powerupContainer, theme.prefabs.powerupDoubleCoin, GameController.settings.powerups.effects.doubleCoin);
		}

		public PowerupPool GetPool(PowerupType effect)
		{
			return pools[effect];
		}
	}

	[Serializable]
	public class EnemyPools
	{
		public List<EnemyPool> invaders;
		public List<EnemyPool> motherships;
		public List<EnemyPool> brutes;

		public Transform pools;
		/// <summary>
		/// Capacity given to every pool that SetPrefabs creates.
		/// </summary>
		public int poolSize = 30;

		public void ReturnAll()
		{
			foreach (EnemyPool eachPool in invaders)
			{
				eachPool.ReturnAll();
			}

			foreach (EnemyPool eachPool in brutes)
			{
				eachPool.ReturnAll();
			}

			foreach (EnemyPool eachPool in motherships)
			{
				eachPool.ReturnAll();
			}
		}

		/// <summary>
		/// Returns the entities before destroying the pool objects, then empties the lists so
		/// SetPrefabs starts from none.
		/// </summary>
		private void ClearAll()
		{
			ReturnAll();

			foreach (EnemyPool eachPool in invaders)
			{
				Destroy(eachPool.gameObject);
			}

			foreach (EnemyPool eachPool in brutes)
			{
				Destroy(eachPool.gameObject);
			}

			foreach (EnemyPool eachPool in motherships)
			{
				Destroy(eachPool.gameObject);
			}

			invaders.Clear();
			motherships.Clear();
			brutes.Clear();
		}

		public void SetPrefabs(ThemeData theme)
		{
			// The previous theme's pools are torn down first, so no enemies from that theme
			// remain.
			ClearAll();

			// figure out the biggest shield on the level and assign percentages accordingly
			int maxShields = 0;
			// Example: waves with maxShieldHp 2, 5 and 3 give 5, which is passed to every invader
			// and brute model.
			foreach(InvaderWave each in SpawnController.Instance.invaderWaves)
			{
				if (each.maxShieldHp > maxShields) {
					maxShields = each.maxShieldHp;
				}
			}

			foreach (GameObject eachPrefab in theme.prefabs.invaders)
			{
				// Copying to a local gives each delegate its own prefab, whatever scope the
				// compiler gives the foreach variable.
				GameObject prefab = eachPrefab;
				EnemyPool newPool = new GameObject().AddComponent<EnemyPool>();
				newPool.name = "Invader - " + prefab.name;
				newPool.poolSize = poolSize;
				newPool.transform.SetParent(pools);

				newPool.SetPrefab(GameController.settings.gamePrefabs.invader, delegate(Enemy entity) {
					entity.InstantiateModel(prefab, theme.prefabs.powerupMarker, theme.prefabs.coinMarker, theme.prefabs.enemyShield, maxShields);
				});

				invaders.Add(newPool);
			}

			foreach (GameObject eachPrefab in theme.prefabs.brutes)
			{
				GameObject prefab = eachPrefab;
				EnemyPool newPool = new GameObject().AddComponent<EnemyPool>();
				newPool.name = "Brute - " + prefab.name;
				newPool.poolSize = poolSize;
				newPool.transform.SetParent(pools);

				// Brutes are built from the invader base prefab and differ from invaders only in
				// their model.
				newPool.SetPrefab(GameController.settings.gamePrefabs.invader, delegate(Enemy entity) {
					entity.InstantiateModel(prefab, theme.prefabs.powerupMarker, theme.prefabs.coinMarker, theme.prefabs.enemyShield, maxShields);
				});

				brutes.Add(newPool);
			}

			foreach (GameObject eachPrefab in theme.prefabs.motherships)
			{
				GameObject prefab = eachPrefab;
				EnemyPool newPool = new GameObject().AddComponent<EnemyPool>();
				newPool.name = "Mothership - " + prefab.name;
				newPool.poolSize = poolSize;
				newPool.transform.SetParent(pools);

				newPool.SetPrefab(GameController.settings.gamePrefabs.mothership, delegate(Enemy entity) {
					// Motherships get no shield prefab and zero max shields.
					entity.InstantiateModel(prefab, theme.prefabs.powerupMarker, theme.prefabs.coinMarker, null, 0);
				});
				
				motherships.Add(newPool);
			}
		}
	}

	[Serializable]
	public class ParticlePools
	{
		public ParticleSystemPool explosions;
		public ParticleSystemPool bigExplosions;
		public ParticleSystemPool impact;
		public ParticleSystemPool damaged;

		public void ReturnAll()
		{
			impact.ReturnAll();
			damaged.ReturnAll();
			explosions.ReturnAll();
			bigExplosions.ReturnAll();
		}
	}

	[Serializable]
	public class BulletPools
	{
		public EnemyBulletPool enemy;
		public PlayerBulletPool player;

		public void ReturnAll()
		{
			PoolManager.Instance.bullets.player.ReturnAll();
			PoolManager.Instance.bullets.enemy.ReturnAll();
		}

		public void SetPrefabs(ThemeData theme, ShipData ship)
		{
			enemy.SetPrefab(GameController.settings.gamePrefabs.enemyBullet, delegate(EnemyBullet entity) {
				entity.InstantiateModel(theme.prefabs.enemyBullet);
			});

			var playerBullet = theme.prefabs.playerBullet;

			// A ship without its own bullet prefab uses the theme's player bullet.
			if (ship.bulletPrefab != null)
			{
				playerBullet = ship.bulletPrefab;
			}

			player.SetPrefab(GameController.settings.gamePrefabs.playerBullet, delegate(PlayerBullet entity) {
				entity.InstantiateModel(playerBullet);
			});
		}
	}

	public PowerupPools powerups;
	public EnemyPools enemies;
	public BulletPools bullets;
	public ParticlePools particles;

	private void Start()
	{

	}

	/// <summary>
	/// Clears the field of pooled objects group by group: powerups, then enemies, bullets and
	/// particles.
	/// </summary>
	public void ReturnAll()
	{
		powerups.ReturnAll();
		enemies.ReturnAll();
		bullets.ReturnAll();
		particles.ReturnAll();
	}
}
