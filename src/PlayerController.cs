/*
 * Owns the player's ship: loads the chosen ship's model, applies collected powerups and runs the
 * powerup timer they share, and takes hits: a shield soaks one, otherwise the ship is destroyed
 * and the round ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : SingletonBehaviour<PlayerController>
{
	public PlayerShip ship;

	/// <summary>
	/// Taken from the ship in SingletonAwake, so it is null before that.
	/// </summary>
	public PlayerMovement movement { get; private set; }

	public static event System.Action<PowerupEffect> onCollectPowerup;
	public static event System.Action<List<PowerupEffect>> onActivatePowerup;
	public static event System.Action<PlayerDeathMethod> onDestroyed;

	private PlayerShooter shooter;
	private GameObject model;
	/// <summary>
	/// The ship's position at awake; LoadShip puts the ship back there.
	/// </summary>
	private Vector3 startPosition;
	private List<PowerupEffect> activePowerups = new List<PowerupEffect>();
	/// <summary>
	/// Seconds left on the one timer that every timed powerup shares; each new powerup resets it to
	/// full, and when it runs out all powerups clear together.
	/// </summary>
	private float powerupTime;
	private bool timeSlowed;

	public bool hasShield { get; private set; }

	/// <summary>
	/// Starts at 1 when a powerup begins and falls to 0: 3 s left of a 10 s duration gives 0.3.
	/// </summary>
	public float powerupNormal { get { return powerupTime / GameController.settings.powerups.powerupDuration; } }

	protected override void SingletonAwake()
	{
		movement = ship.GetComponent<PlayerMovement>();
		shooter = ship.GetComponent<PlayerShooter>();
		startPosition = ship.transform.position;
	}

	/// <summary>
	/// Replaces any previous model and puts the ship back at its start, active and with no
	/// powerups.
	/// </summary>
	public void LoadShip(ShipData data)
	{
		if(model != null)
		{
			Destroy(model);
		}

		model = ShipService.Instantiate(data, true, true);
		model.transform.SetParent(ship.modelSpawnPoint, false);
		model.SetActive(true);

		ship.transform.position = startPosition;
		ship.gameObject.SetActive(true);
		ClearPowerups();
		Debug.Log("Loaded ship " + data.id);
	}

	/// <summary>
	/// Ignored while the ship is destroyed. The effect applies itself to this controller before the
	/// game and the listeners are told; ability effects are then listed and the whole list is sent
	/// to onActivatePowerup.
	/// </summary>
	public void Collect(Powerup powerup)
	{
		if(!ship.gameObject.activeSelf) return;
		PowerupEffect effect = powerup.effect;
		Debug.Log("Collected " + effect.type);

		effect.Apply(this);
		GameController.Instance.CollectPowerup(effect);
		GameTriggers.CollectPowerup(effect.type);
		if(onCollectPowerup != null)
		{
			onCollectPowerup(effect);
		}

		if(effect.isAbility)
		{
			// An ability collected again is listed only once.
			if(!activePowerups.Contains(effect))
			{
				activePowerups.Add(effect);
			}
			if(onActivatePowerup != null)
			{
				onActivatePowerup(activePowerups);
			}
		}
	}

	public void EnableRapidFire()
	{
		shooter.EnableRapidFire();
		StartPowerupTime();
	}

	public void EnableBigShot()
	{
		shooter.EnableBigShot();
		StartPowerupTime();
	}

	public void EnableSplitShot()
	{
		shooter.EnableSplitShot();
		StartPowerupTime();
	}

	public void EnableShield()
	{
		hasShield = true;
		ship.ShowShield(true);
		StartPowerupTime();
	}

	public void EnableTimeSlow(float timeScale)
	{
		TimeController.Instance.Shift(timeScale);
		timeSlowed = true;
		StartPowerupTime();
	}

	void StartPowerupTime()
	{
		powerupTime = GameController.settings.powerups.powerupDuration;
	}

	void ClearPowerups()
	{
		powerupTime = 0f;
		shooter.DisablePowerups();
		if(timeSlowed)
		{
			TimeController.Instance.ClearShift();
			timeSlowed = false;
		}
		hasShield = false;
		ship.ShowShield(false);
		activePowerups.Clear();
		UIController.Instance.ClearPowerups();
	}

	void Update()
	{
		// The timer runs on unscaled time, so a time slow does not stretch it, and it stops while
		// the game is paused.
		if(powerupTime > 0f && !GameController.Instance.isPaused)
		{
			powerupTime -= Time.unscaledDeltaTime;
			if(powerupTime <= 0f)
			{
				Debug.Log("Powerups ran out");
				ClearPowerups();
			}
		}
	}

	/// <summary>
	/// Ignored while the ship is already destroyed. A shield absorbs the hit and only the shield
	/// ends; the other powerups and the timer keep running.
	/// </summary>
	public void Hit(Enemy source, PlayerDeathMethod method)
	{
		if(!ship.gameObject.activeSelf) return;
		if(hasShield)
		{
			Debug.Log("Shield took the hit");
			hasShield = false;
			ship.ShowShield(false);
			activePowerups.Remove(GameController.settings.powerups.effects.shield);
			AudioController.Instance.PlayerHit();
			return;
		}

		Debug.Log("Player destroyed (" + method + ")");
		// Records the killer and its position before the ship is hidden and listeners run.
		GameContext.current.deathSource = source;
		GameContext.current.deathSourcePosition = source.transform.position;

		AudioController.Instance.PlayerExplosion();
		ShipDebris debris = (ShipDebris)Instantiate(ShipService.Instance.shipDebrisPrefab, ship.transform.position, Quaternion.identity);
		debris.gameObject.SetActive(true);

		// Clearing powerups also undoes any time slow.
		ClearPowerups();
		ship.gameObject.SetActive(false);

		if(onDestroyed != null)
		{
			onDestroyed(method);
		}
		GameController.Instance.PlayerHit();
	}
}
