/*
 * One pooled invader. Its wave moves it on the beat; on whole beats, once its shooting delay has
 * passed and it is in play (below the safe zone above the screen), it may fire at a chance that
 * rises with the difficulty. Player bullets wear down its shield first, then its hp. Touching the
 * ship hits the player and destroys the enemy unless it is unstoppable.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Both components are needed for the trigger callbacks below; Awake sets the box collider from
/// size, so changing size later does not resize the hit box.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]
public class Enemy : MonoBehaviour
{
	/// <summary>
	/// What an enemy carries; on death anything but None goes to PowerupController.Drop at the
	/// enemy's position.
	/// </summary>
	public enum ItemType
	{
		None,
		Powerup,
		Coin
	}

	public Transform modelSpawn;
	public Transform shieldSpawn;
	/// <summary>
	/// Collider size in world units, and also the margin below the screen's bottom edge that Step
	/// allows before it returns the enemy to its pool.
	/// </summary>
	public Vector2 size = new Vector2(10f, 8f);

	public EnemyType enemyType { get; private set; }
	/// <summary>
	/// The shield hp given by Init, kept as it was while Hit wears shieldHp down.
	/// </summary>
	public int startShieldHp { get; private set; }
	/// <summary>
	/// Counts Bounce calls since the last Init.
	/// </summary>
	public int bounceCount { get; private set; }
	public Wave wave { get; set; }

	public static event System.Action<Enemy, EnemyDeathMethod> onDestroyed;
	public static event System.Action<Enemy> onBounced;
	public static event System.Action<Enemy> onShieldDestroyed;

	/// <summary>
	/// Shared by every enemy: it holds the ones that have left the safe zone while active, and its
	/// count is copied into GameContext.current.activeEnemies on each change. Taking bullets,
	/// ramming the ship and firing all require membership.
	/// </summary>
	private static List<Enemy> enemiesInPlay = new List<Enemy>();

	private ItemType item;
	private int points;
	private int hp;
	private int shieldHp;
	private bool unstoppable;
	/// <summary>
	/// Whole beats Step must count before this enemy may fire; beatCount restarts at zero in Init.
	/// </summary>
	private int shootStartBeatDelay;
	private int beatCount;

	private GameObject powerupMarker;
	private GameObject coinMarker;
	private GameObject shield;
	/// <summary>
	/// Largest shield hp of the level, used to scale the shield model.
	/// </summary>
	private int maxShields;

	void Awake()
	{
		GetComponent<BoxCollider2D>().size = size;
	}

	/// <summary>
	/// Builds the visual children of a pooled instance and must run before Init, which toggles the
	/// markers and the shield. The shield is optional; without it RefreshShield does nothing.
	/// </summary>
	public void InstantiateModel(GameObject model, GameObject powerupMarker, GameObject coinMarker, GameObject shield, int maxShields)
	{
		Attach(model, modelSpawn);
		this.powerupMarker = Attach(powerupMarker, modelSpawn);
		this.coinMarker = Attach(coinMarker, modelSpawn);
		if(shield != null)
		{
			this.shield = Attach(shield, shieldSpawn);
		}
		this.maxShields = maxShields;
	}

	/// <summary>
	/// Puts the copy under parent, keeping its local transform, and activates it even if the prefab
	/// is inactive.
	/// </summary>
	GameObject Attach(GameObject prefab, Transform parent)
	{
		GameObject instance = (GameObject)Instantiate(prefab);
		instance.transform.SetParent(parent, false);
		instance.SetActive(true);
		return instance;
	}

	/// <summary>
	/// Resets the per-spawn state of a reused instance and ends by taking it out of play, so it
	/// ignores hits until SetActiveInPlay is called.
	/// </summary>
	public void Init(ItemType item, int points, EnemyType type, int hp, int shieldHp, bool unstoppable, int shootStartBeatDelay, float scale)
	{
		this.item = item;
		this.points = points;
		this.enemyType = type;
		this.hp = hp;
		this.shieldHp = shieldHp;
		this.startShieldHp = shieldHp;
		this.unstoppable = unstoppable;
		this.shootStartBeatDelay = shootStartBeatDelay;
		beatCount = 0;
		bounceCount = 0;
		transform.localScale = Vector3.one * scale;

		powerupMarker.SetActive(item == ItemType.Powerup);
		coinMarker.SetActive(item == ItemType.Coin);
		RefreshShield();
		// waves are built above the screen; leaving the safe zone puts them in play
		SetOffScreen();
	}

	void RefreshShield()
	{
		if(shield == null)
		{
			return;
		}

		shield.SetActive(shieldHp > 0);
		// With maxShields 4, shieldHp 4 scales to 0.5 + 0.5 * 4 / 4 = 1 and shieldHp 1 to 0.625;
		// Mathf.Max(1, ...) stops a zero maxShields from dividing by zero.
		if(shieldHp > 0)
		{
			// the strongest shield of the level shows at full size
			shield.transform.localScale = Vector3.one * (0.5f + 0.5f * shieldHp / Mathf.Max(1, maxShields));
		}
	}

	/// <summary>
	/// A linear search of the shared list.
	/// </summary>
	bool isInPlay { get { return enemiesInPlay.Contains(this); } }

	/// <summary>
	/// An enemy is added only once, and only while its object is active; the count is republished
	/// either way.
	/// </summary>
	public void SetActiveInPlay()
	{
		// leaving the safe zone by going back to the pool does not count
		if(!isInPlay && gameObject.activeInHierarchy)
		{
			enemiesInPlay.Add(this);
		}
		GameContext.current.activeEnemies = enemiesInPlay.Count;
	}

	public void SetOffScreen()
	{
		// Removing an enemy that is not in the list does nothing, so repeat calls only republish
		// the count.
		enemiesInPlay.Remove(this);
		GameContext.current.activeEnemies = enemiesInPlay.Count;
	}

	public void Bounce()
	{
		bounceCount++;
		if(onBounced != null)
		{
			onBounced(this);
		}
	}

	/// <summary>
	/// The wave calls this with its movement and the screen rect. An enemy more than size.y below
	/// the bottom edge goes back to the pool and neither counts a beat nor fires.
	/// </summary>
	public void Step(Vector3 move, bool wholeBeat, Rect bounds)
	{
		transform.position += move;

		if(transform.position.y < bounds.yMin - size.y)
		{
			Return();
			return;
		}

		// The counter advances only on whole beats, in or out of play, so with a delay of 2 the
		// first chance to fire comes on the third whole beat.
		if(wholeBeat && ++beatCount > shootStartBeatDelay && isInPlay && Random.value < fireChance)
		{
			Shoot();
		}
	}

	/// <summary>
	/// With a rate of 0.1 at difficulty 5, lerp is 0.5 and the curve's value there blends the min
	/// and max chances; from difficulty 10 the clamp holds lerp at 1.
	/// </summary>
	float fireChance
	{
		get
		{
			GameSettings.EnemySettings settings = GameController.settings.enemy;
			float lerp = Mathf.Clamp01(settings.invaderFireDifficultyRate * GameContext.current.difficultyLevel);
			return Mathf.Lerp(settings.invaderMinFireChance, settings.invaderMaxFireChance, settings.invaderFireDifficultyCurve.Evaluate(lerp));
		}
	}

	void Shoot()
	{
		EnemyBullet bullet = PoolManager.Instance.bullets.enemy.Get();
		bullet.transform.position = transform.position;
		// The bullet keeps this enemy as its source, so a killing shot records who fired it.
		bullet.Fire(this);

		if(enemyType == EnemyType.Brute)
		{
			AudioController.Instance.InvaderShootHeavy();
		}
		else
		{
			AudioController.Instance.InvaderShoot();
		}
	}

	/// <summary>
	/// Damage goes to the shield while any is left, and damage beyond the shield is dropped rather
	/// than carried into hp: shield 2 hit for 5 leaves hp untouched. onShieldDestroyed fires only
	/// on the hit that takes the shield to zero. The damaged effect plays only when the hit does
	/// not kill.
	/// </summary>
	public void Hit(int damage)
	{
		if(shieldHp > 0)
		{
			shieldHp = Mathf.Max(0, shieldHp - damage);
			RefreshShield();
			if(shieldHp == 0 && onShieldDestroyed != null)
			{
				onShieldDestroyed(this);
			}
		}
		else
		{
			hp -= damage;
			if(hp <= 0)
			{
				Kill(EnemyDeathMethod.Shot);
				return;
			}
		}
		PlayEffect(PoolManager.Instance.particles.damaged);
	}

	void PlayEffect(ParticleSystemPool pool)
	{
		pool.Get().transform.position = transform.position + Vector3.forward * GameController.ExplosionOffset;
	}

	/// <summary>
	/// Scores, notifies listeners and GameTriggers, drops any carried item and plays effects, and
	/// only then returns the enemy to the pool, so handlers still see it at its death position.
	/// </summary>
	public void Kill(EnemyDeathMethod method)
	{
		Debug.Log(enemyType + " destroyed (" + method + ") +" + points);

		GameController.Instance.AddScore(points);
		UIFloatyTextController.Instance.Show(transform, points);

		if(onDestroyed != null)
		{
			onDestroyed(this, method);
		}
		GameTriggers.EnemyKill(this, method);

		if(item != ItemType.None)
		{
			PowerupController.Instance.Drop(item, transform.position);
		}

		PoolManager.ParticlePools particles = PoolManager.Instance.particles;
		// Invaders get the small explosion; brutes and motherships get the big one.
		PlayEffect(enemyType == EnemyType.Invader ? particles.explosions : particles.bigExplosions);

		CameraController.Instance.Shake();
		AudioController.Instance.InvaderExplosion();

		Return();
	}

	void Return()
	{
		GetComponent<PoolBinding>().Return();
	}

	void OnPoolPut()
	{
		// Clears the wave link and takes the enemy out of play, so a reused instance starts
		// detached.
		wave = null;
		SetOffScreen();
	}

	void OnDestroy()
	{
		// The static list outlives scene objects, so a destroyed instance must leave it.
		enemiesInPlay.Remove(this);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Enemies still in the safe zone ignore bullets and the ship.
		if(!isInPlay)
		{
			return;
		}

		PlayerBullet bullet = other.GetComponent<PlayerBullet>();
		if(bullet != null)
		{
			// Impact runs first; a big shot stays alive and can go on to hit other enemies.
			bullet.Impact();
			Hit(bullet.damage);
		}
		else if(other.GetComponent<PlayerShip>() != null)
		{
			// The player is hit either way; an unstoppable enemy survives the collision.
			PlayerController.Instance.Hit(this, PlayerDeathMethod.Collision);
			if(!unstoppable)
			{
				Kill(EnemyDeathMethod.Collision);
			}
		}
	}
}
