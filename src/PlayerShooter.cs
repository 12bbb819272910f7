/*
 * Fires the player's shots on a beat-timed cooldown, counted down in unscaled time and skipped
 * while timeScale is zero. Each shot plays a sound, fires a bullet through PlayerShip at angle 90,
 * kicks camera and ship, and shows the muzzle flash. Powerup flags change interval, damage, scale,
 * collision override and bullet count, and onShoot subscribers get that count.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerShip))]
public class PlayerShooter : MonoBehaviour {
    private PlayerShip ship;

    public MuzzleFlash flash;

    [SerializeField]
    private float speedPerBeat;

    public float rapidFireRandomRange;

    [SerializeField]
    private float bulletLifetime = 2;

    public int shotDamage = 1;

    public bool bigShotEnabled;
    public float bigShotScale = 2;
    public int bigShotDamage = 2;

    public bool rapidFireEnabled;
    public float rapidFireShotsPerBeat = 2;

    public float shotsPerBeat = 1;

    public bool splitShotEnabled;
    public float splitShotArc = 30;
    private float fireCooldown;

    public static event System.Action<int> onShoot;

    private void Start() {
        
    }

    private void Awake() {
        ship = GetComponent<PlayerShip>();
    }

    private void Fire() {
        if (InputService.fire) {
            if (bigShotEnabled) {
                AudioController.Instance.PlayerShootHeavy();
            } else {
                AudioController.Instance.PlayerShoot();
            }

            float z = 90f;
            // Only rapid fire adds random spread; otherwise the range is zero.
            float randomRange = rapidFireEnabled ? rapidFireRandomRange : 0;
            int damage = bigShotEnabled ? bigShotDamage : shotDamage;
            float scale = bigShotEnabled ? bigShotScale : 1f;
            bool overrideCollision = bigShotEnabled;

            int shotCounter = 1;

            ship.Fire(speedPerBeat, damage, scale, overrideCollision, bulletLifetime, z, randomRange);
            CameraController.Instance.kick.Kick();
            ship.kick.Kick();
            flash.Show();

            if (splitShotEnabled) {
                float zPos = z + splitShotArc;
                float zNeg = z - splitShotArc;
                ship.Fire(speedPerBeat, damage, scale, overrideCollision, bulletLifetime, zPos, randomRange);
                ship.Fire(speedPerBeat, damage, scale, overrideCollision, bulletLifetime, zNeg, randomRange);
                // With split shot, subscribers receive 3 instead of 1.
                shotCounter += 2;
            }

            if (onShoot != null) {
                onShoot(shotCounter);
            }
        }
    }

    private void Update() {
        if (Time.timeScale == 0) {
            return;
        }

        if (fireCooldown <= 0) {
            // The cooldown resets whenever it expires, even without fire input, so a press can
            // wait up to one interval. Example: shotsPerBeat 1 gives one shot per beat, and
            // rapidFireShotsPerBeat 2 gives half a beat.
            fireCooldown = Beat.wholeBeatLength / (rapidFireEnabled ? rapidFireShotsPerBeat : shotsPerBeat);
            Fire();
        } else {
            fireCooldown -= Time.unscaledDeltaTime;
        }
    }

    public void EnableRapidFire() {
        // Restarts the cooldown at the rapid interval so the new rate applies at once.
        fireCooldown = Beat.wholeBeatLength / rapidFireShotsPerBeat;
        rapidFireEnabled = true;
    }

    public void EnableSplitShot() {
        splitShotEnabled = true;
    }

    public void EnableBigShot() {
        bigShotEnabled = true;
    }

    /// <summary>
    /// Only the flags are cleared; the current cooldown runs out before the slower rate applies.
    /// </summary>
    public void DisablePowerups() {
        rapidFireEnabled = false;
        splitShotEnabled = false;
        bigShotEnabled = false;
    }
}
