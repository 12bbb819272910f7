/*
 * Central singleton that ticks a five-state machine every frame and moves it along with "FINISHED"
 * or "RELOAD" transitions from state code, UI callbacks and player events. Between rounds
 * ResetForNewGame resets each subsystem, picks the ship and loads its theme and background. It
 * also keeps score, best score and coins in PlayerProfile, raises static events when they change,
 * scales beat tempo with difficulty, recolours the background when the brightness option changes,
 * and wraps native dialogs.
 */
using UnityEngine;

public class GameController : SingletonBehaviour<GameController> 
{
	public BackgroundScroll backgroundScroll;
	public StarField starField;
	public FadeEffect pulseFader;

	public ThemeData activeTheme;
	public ShipData activeShip;
	public BackgroundConfig activeBackground;

	public NativeDialogs dialogs;

	public SpriteRenderer gradientSprite;
	public SpriteRenderer backgroundSprite;

	public GameSettings gameSettings;
	public Color endGameFlash;
	public float endGameFlashDuration;

	private FSM<GameController> fsm;

	public LayerMask outOfBoundsMask;
	public float dragDistanceStartThreshold = 0.5f;

	public const float ExplosionOffset = -10.0f;

	public float gameEndDelay = 2.0f;

	public static GameSettings settings { get {return GameController.Instance.gameSettings;} }

	void LoadFSM() {
		fsm = new FSM<GameController>(this);
		fsm.RegisterState<GameLoadState>(forceTransition:true);
		fsm.RegisterState<GameTitleState>();
		fsm.RegisterState<GamePlayState>();
		fsm.RegisterState<GameEndingState>();
		fsm.RegisterState<GameOverState>();
	}

	/// <summary>
	/// The static brightness event is subscribed here and unsubscribed in SingletonDestroy, so it
	/// does not keep calling into a destroyed controller.
	/// </summary>
	protected override void SingletonAwake() {
		OptionsService.onBackgroundBrightnessChanged += OptionsService_onBackgroundBrightnessChanged;
		LoadFSM();
	}

	protected override void SingletonDestroy() {
		OptionsService.onBackgroundBrightnessChanged -= OptionsService_onBackgroundBrightnessChanged;
	}

	void OptionsService_onBackgroundBrightnessChanged (BackgroundBrightness value)
	{
		RefreshBackgroundColour();
	}

	/// <summary>
	/// The best score is saved as soon as the running score passes it. For example, with a best of
	/// 120 and a score of 118, adding 5 gives 123, which is stored and raises onBestScoreChange.
	/// </summary>
	public void AddScore(int points)
	{
		GameContext.current.score += points;

		if(GameContext.current.score > PlayerProfile.GetBestScore())
		{
			PlayerProfile.SetBestScore(GameContext.current.score);
			if(onBestScoreChange != null)
			{
				onBestScoreChange();
			}
		}
	}

	public void CollectCoins(int coins)
	{
		GameContext.current.coinsCollected += coins;
		Instance.AddCoins(coins);
	}

	public void AddCoins(int coins)
	{
		int total = PlayerProfile.GetCoins() + coins;
		PlayerProfile.SetCoins(total);

		if(onCoinsChange != null)
		{
			onCoinsChange(total);
		}
	}

	/// <summary>
	/// Tempo rises linearly with difficulty and stays at bpmMax past maxDifficulty. For example,
	/// bpmStart 100, bpmMax 160 and maxDifficulty 10 give a rate of 0.5 at level 5, so 130 bpm; the
	/// int cast drops any fraction.
	/// </summary>
	public void IncreaseDifficulty()
	{
		GameContext.current.difficultyLevel++;
		float diffRate = (float)GameContext.current.difficultyLevel/(float)settings.maxDifficulty;
		diffRate = Mathf.Clamp01(diffRate);
		Beat.Instance.bpm = (int)Mathf.Lerp(settings.bpmStart, settings.bpmMax, diffRate);
		AnalyticsService.IncreaseDifficulty(GameContext.current.difficultyLevel);
	}

	void Start () {

	}
	
	void Update () {
		fsm.Update();
	}

	/// <summary>
	/// This acts only while playing or ending. From play, FINISHED leads to the ending state, and
	/// from ending it leads to game over; in other states the call does nothing.
	/// </summary>
	public void PlayerHit()
	{
		if(isPlaying)
		{
			fsm.Transition("FINISHED");
		}
	}

	public void PlayerExplosionComplete()
	{
		if(isPlaying)
		{
			fsm.Transition("FINISHED");
		}
	}

	/// <summary>
	/// The transition waits for the title panel's show callback; from game over, FINISHED returns
	/// to the title state.
	/// </summary>
	public void RestartGame()
	{
		UIController.Instance.gameOver.Hide();
		UIController.Instance.score.Hide();
		UIController.Instance.title.Show( ()=> { fsm.Transition("FINISHED"); });
	}

	public bool IsInTitleState()
	{
		return fsm.isInState<GameTitleState>();
	}

	/// <summary>
	/// The ship is stored before the transition, so the title state's reset, re-entered through
	/// RELOAD, loads it.
	/// </summary>
	public void ReloadGameWithNewShip(ShipData newShip)
	{
		ShipService.Instance.SetActiveShip(newShip);
		UIController.Instance.title.Show( ()=> { fsm.Transition("RELOAD"); });
	}

	public bool isPlaying { get { return fsm.isInState<GamePlayState>() || fsm.isInState<GameEndingState>(); } }

	public bool allowInput { get { return isPaused == false; } }

	/// <summary>
	/// Counts as paused if the time controller says so or Unity time is frozen, whether by a zero
	/// time scale or a zero frame delta.
	/// </summary>
	public bool isPaused { get { return TimeController.Instance.paused || Time.timeScale == 0.0f || Time.deltaTime == 0.0f; } }

	public void ResetForNewGame()
	{
		Beat beatComponent = Beat.Instance;
		beatComponent.bpm = settings.bpmStart;

		TimeController.Instance.ClearShift();
		GameContext.Reset();
		SpawnController.Instance.Reset();
		PowerupController.Instance.Reset();
		UIController.Instance.Reset();
		PoolManager.Instance.ReturnAll();

		UIController.Instance.ResetForNewGame();
		UIController.Instance.dragHint.gameObject.SetActive(true);

		ThemeData theme = settings.defaultTheme;

		ShipData previousShip = activeShip;
		ShipData ship = ShipService.Instance.GetActiveShip();

		// A preview ship wins. Otherwise a new ship counts as chosen only if it is the active one,
		// and the new-ship flag is cleared either way, so it applies to one reset.
		bool shipSelected = false;
		if(ShipService.Instance.HasActivePreviewShip()) // Preview ship
		{
			ship = ShipService.Instance.GetActivePreviewShip();
			shipSelected = true;

		}
		else if(ShipService.Instance.HasActiveNewShip()) // New ship
		{
			if(ship == ShipService.Instance.GetActiveNewShip())
			{
				shipSelected = true;
			}

			ShipService.Instance.ClearActiveNewShip();
		}

		// Without an explicit pick, the first completed secret ship not yet rewarded is granted,
		// made active and announced; the break limits this to one per reset.
		if(shipSelected == false) // Secret ship
		{
			foreach(var secret in AchievementService.Instance.secretShips)
			{
				if(secret.isComplete && ShipService.Instance.IsSecretShipRewarded(secret) == false)
				{
					ShipService.Instance.RewardSecret(secret);
					ship = secret.ship;
					ShipService.Instance.SetActiveShip(ship);
					UIController.Instance.secretUnlock.Show(ship);
					break;
				}
			}
		}

		// A random-marker ship is swapped for a concrete one after the secret check, so the ship
		// comparison and theme use the real ship.
		if(ship.isRandom)
		{
			ship = ShipService.Instance.GetRandomShip();
		}

		if(previousShip != ship)
		{
			MutatorService.Instance.ClearAll();
		}

		PlayerController.Instance.LoadShip(ship);

		if(ship.theme != null)
		{
			theme = ship.theme;
		}

		LoadTheme(theme, ship);

		MutatorService.Instance.Reload();
		System.GC.Collect();
	}

	/// <summary>
	/// Dark or Light brightness blends all three colours toward black or white by the settings
	/// factor, and any other value keeps them as they are. For example, a factor of 0.3 moves each
	/// colour 30% of the way. This needs activeBackground, which LoadTheme sets.
	/// </summary>
	void RefreshBackgroundColour()
	{
		BackgroundConfig background = activeBackground;
		Color bgPulseColor = background.pulseColor;
		Color bgGradientColor = background.gradientColor;
		Color bgMainColor = background.mainColor;
		
		switch(OptionsService.GetBackgroundBrightness())
		{
			case BackgroundBrightness.Dark:
				bgMainColor = Color.Lerp(bgMainColor, Color.black, gameSettings.backgroundDarkLerp);
				bgPulseColor = Color.Lerp(bgPulseColor, Color.black, gameSettings.backgroundDarkLerp);
				bgGradientColor = Color.Lerp(bgGradientColor, Color.black, gameSettings.backgroundDarkLerp);
			break;
			case BackgroundBrightness.Light:
				bgMainColor = Color.Lerp(bgMainColor, Color.white, gameSettings.backgroundLightLerp);
				bgPulseColor = Color.Lerp(bgPulseColor, Color.white, gameSettings.backgroundLightLerp);
				bgGradientColor = Color.Lerp(bgGradientColor, Color.white, gameSettings.backgroundLightLerp);
			break;
		}

		backgroundSprite.color = bgMainColor;
		pulseFader.SetData(bgPulseColor, background.pulseAlpha);
		pulseFader.gameObject.SetActive(background.usePulse);
		gradientSprite.color = bgGradientColor;
		gradientSprite.gameObject.SetActive(background.useGradient);
		starField.gameObject.SetActive(background.showStars);

		backgroundScroll.gameObject.SetActive(background.useScrollingBackgroud);
		if(background.useScrollingBackgroud)
		{
			backgroundScroll.LoadConfig(background.scrollConfig);
		}
	}

	/// <summary>
	/// A ship's own background list takes priority over the theme's. The integer Random.Range
	/// excludes its upper bound, so any index from 0 to Count-1 can be chosen. Pools, shield, UI
	/// and bloom then follow the theme, and the background is recoloured last.
	/// </summary>
	void LoadTheme(ThemeData theme, ShipData ship)
	{
		activeTheme = theme;
		activeShip = ship;

		if(activeShip.backgrounds != null && activeShip.backgrounds.Count > 0)
		{
			activeBackground = activeShip.backgrounds[Random.Range(0, activeShip.backgrounds.Count)];
		}
		else
		{
			activeBackground = activeTheme.backgrounds[Random.Range(0, activeTheme.backgrounds.Length)];
		}

		PoolManager.Instance.enemies.SetPrefabs(theme);
		PoolManager.Instance.bullets.SetPrefabs(theme, ship);
		PoolManager.Instance.powerups.SetPrefabs(theme);
		PlayerController.Instance.ship.SetShield((GameObject)Instantiate(theme.prefabs.playerShield));
		UIController.Instance.ApplyThemeSettings(theme);
		CameraController.Instance.EnableBloom(theme.useBloom);

		RefreshBackgroundColour();
	}

	public void SplashComplete() {
		fsm.Transition("FINISHED");
	}

	/// <summary>
	/// The callback receives true only when the chosen response equals LanguageKeys.YES.
	/// </summary>
	public void ShowConfirmDialog(string title, string body, System.Action<bool> callback = null)
	{
		dialogs.ShowMessageBox(title, body, new string[] { LanguageKeys.NO, LanguageKeys.YES }, cancelable:false, callback: (string response) =>
		{
			if(callback != null)
			{
				callback(response == LanguageKeys.YES);
			}
		});
	}

	public void ShowDialog(string title, string body, string action, System.Action callback = null)
	{
		dialogs.ShowMessageBox(title, body, new string[] { action}, cancelable:false, callback: (string response) =>
		{
			if(callback != null)
			{
				callback();
			}
		});
	}

	public void CollectPowerup(PowerupEffect effect)
	{
		AudioController.Instance.Powerup();
	}

	public void ProcessPurchase(string productId)
	{
		Debug.Log("Purchased " + productId);
	}

	public static event System.Action onBestScoreChange;
	public static event System.Action<int> onCoinsChange;
}
