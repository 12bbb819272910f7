/*
 * Switches the game into a first-person view and back. Activate hooks player death, sets the FPS
 * leaderboard type and calls EnableFPS. EnableFPS swaps to fpsCamera, shows fpsWalls and hides the
 * muzzle flash. It tilts every pooled enemy, powerup and enemy bullet by -90 degrees about local
 * X, applies the movement speed mod and turns off floating text. DisableFPS undoes each of these
 * steps and runs both on player death and on Deactivate, so it can run twice in a row. Only
 * Deactivate unsubscribes the death handler and clears the leaderboard type.
 */
using UnityEngine;

public class FPSMutator : GameMutator {

    public Camera fpsCamera;
    public Camera gameCamera;
    public CameraController gameCameraController;
    public GameObject muzzleFlash;
    public GameObject fpsWalls;

    /// <summary>
    /// Factor handed to the player's movement SetSpeedMod while FPS mode is on; ClearSpeedMod
    /// removes it again on exit.
    /// </summary>
    public float movementSpeedMod = 1.5f;

	// Use this for initialization
	void Start ()
    {
       
    }

    /// <summary>
    /// Each Mutate method sets an absolute rotation, and each Unmutate sets zero rather than the
    /// earlier value, so pooled models end at zero local rotation whatever they held before.
    /// </summary>
    void MutateBullet(Bullet bullet)
    {
        bullet.modelSpawn.localEulerAngles = new Vector3(-90, 0, 0);
    }

    void UnmutateBullet(Bullet bullet)
    {
        bullet.modelSpawn.localEulerAngles = new Vector3(0, 0, 0);
    }

    void MutateEnemy(Enemy enemy)
    {
        enemy.modelSpawn.localEulerAngles = new Vector3(-90, 0, 0);
        enemy.shieldSpawn.localEulerAngles = new Vector3(-90, 0, 0);
    }

    void UnmutateEnemy(Enemy enemy)
    {
        enemy.modelSpawn.localEulerAngles = new Vector3(0, 0, 0);
        enemy.shieldSpawn.localEulerAngles = new Vector3(0, 0, 0);
    }

    public void MutatePowerup(Powerup powerup)
    {
        powerup.containerSpawn.localEulerAngles = new Vector3(-90, 0, 0);
        powerup.iconSpawn.localEulerAngles = new Vector3(-90, 0, 0);
    }

    public void UnmutatePowerup(Powerup powerup)
    {
        powerup.containerSpawn.localEulerAngles = new Vector3(0, 0, 0);
        powerup.iconSpawn.localEulerAngles = new Vector3(0, 0, 0);
    }

    #region Actions

    private void EnableFPS()
    {
        //toggle cameras
        fpsCamera.gameObject.SetActive(true);
        // Searches the current ship's model, including inactive children, for this marker. When
        // one is found, the camera takes the marker's world position; otherwise it sits at its
        // parent's origin.
        FPSCameraPosition position = PlayerController.Instance.ship.modelSpawnPoint.GetComponentInChildren<FPSCameraPosition>(true);
        if (position != null)
        {
            fpsCamera.transform.position = position.transform.position;
        }
        else
        {
            fpsCamera.transform.localPosition = Vector3.zero;
        }

        // The game camera's controller is disabled along with the camera itself; DisableFPS turns
        // both back on.
        gameCamera.enabled = false;
        gameCameraController.enabled = false;


        fpsWalls.gameObject.SetActive(true);

        //Change the muzzle flash
        muzzleFlash.gameObject.SetActive(false);

        //Enemy rotations
        PoolManager.Instance.enemies.brutes.ForEach(pool => pool.ForEach(MutateEnemy));
        // Enemy pools are lists of pools, hence the nested ForEach, while powerups and bullets are
        // flat lists. Only objects already in the pools at this moment are rotated.
        PoolManager.Instance.enemies.invaders.ForEach(pool => pool.ForEach(MutateEnemy));
        PoolManager.Instance.enemies.motherships.ForEach(pool => pool.ForEach(MutateEnemy));

        //Power up rotations
        PoolManager.Instance.powerups.bigShot.ForEach(MutatePowerup);
        PoolManager.Instance.powerups.coin.ForEach(MutatePowerup);
        PoolManager.Instance.powerups.doubleCoin.ForEach(MutatePowerup);
        PoolManager.Instance.powerups.rapidFire.ForEach(MutatePowerup);
        PoolManager.Instance.powerups.shield.ForEach(MutatePowerup);
        PoolManager.Instance.powerups.splitShot.ForEach(MutatePowerup);
        PoolManager.Instance.powerups.timeSlow.ForEach(MutatePowerup);

        //Bullet Rotations
        PoolManager.Instance.bullets.enemy.ForEach(MutateBullet);

        //Movement penalty
        PlayerController.Instance.movement.SetSpeedMod(movementSpeedMod);

        // Registers fpsCamera as the active camera; DisableFPS reverts this with
        // ResetActiveCamera.
        CameraController.Instance.SetActiveCamera(fpsCamera);

        UIFloatyTextController.Instance.isActive = false;
    }

    private void DisableFPS()
    {
        // The game camera is switched back on before the FPS camera object is deactivated.
        gameCamera.enabled = true;
        gameCameraController.enabled = true;
        fpsCamera.gameObject.SetActive(false);

        fpsWalls.gameObject.SetActive(false);

        //Change the muzzle flash
        muzzleFlash.gameObject.SetActive(true);

        
        PoolManager.Instance.enemies.brutes.ForEach(pool => pool.ForEach(UnmutateEnemy));
        PoolManager.Instance.enemies.invaders.ForEach(pool => pool.ForEach(UnmutateEnemy));
        PoolManager.Instance.enemies.motherships.ForEach(pool => pool.ForEach(UnmutateEnemy));

        //Power up rotations
        PoolManager.Instance.powerups.bigShot.ForEach(UnmutatePowerup);
        PoolManager.Instance.powerups.coin.ForEach(UnmutatePowerup);
        PoolManager.Instance.powerups.doubleCoin.ForEach(UnmutatePowerup);
        PoolManager.Instance.powerups.rapidFire.ForEach(UnmutatePowerup);
        PoolManager.Instance.powerups.shield.ForEach(UnmutatePowerup);
        PoolManager.Instance.powerups.splitShot.ForEach(UnmutatePowerup);
        PoolManager.Instance.powerups.timeSlow.ForEach(UnmutatePowerup);

        //Bullet Rotations

        PoolManager.Instance.bullets.enemy.ForEach(UnmutateBullet);

        CameraController.Instance.ResetActiveCamera();

        //No movement penalty
        PlayerController.Instance.movement.ClearSpeedMod();

        UIFloatyTextController.Instance.isActive = true;
    }

    #endregion

    public override void Activate()
    {
        Debug.Log("Enabling FPS Mode");
        // Subscribing here and unsubscribing in Deactivate ties the death handler to the span in
        // which the mutator is active.
        GameTriggers.onPlayerDeath += GameTriggers_onPlayerDeath;
        GameSocialService.Instance.SetLeaderboardType(GameSocialService.LeaderboardType.FPS);
        EnableFPS();
    }

    /// <summary>
    /// Restores the normal view when the player dies. The handler stays subscribed and the FPS
    /// leaderboard type stays set; only Deactivate clears those.
    /// </summary>
    private void GameTriggers_onPlayerDeath(ShipData shipData)
    {
        DisableFPS();
    }

    public override void Deactivate()
    {
        Debug.Log("Disabling FPS Mode");
        GameTriggers.onPlayerDeath -= GameTriggers_onPlayerDeath;
        GameSocialService.Instance.ClearLeaderboardType();
        DisableFPS();
    }
}
