using UnityEngine;

internal class GameEndingState : FSMState<GameController> 
{
	public override void RegisterTransitions() 
	{
		AddTransition<GameOverState>("FINISHED");
	}

	public override void OnEnter() 
	{
		SingletonBehaviour<InputService>.Instance.isEnabled = false;

		GameTriggers.PlayerDeath(SingletonBehaviour<GameController>.Instance.activeShip);

		if(GameContext.current.deathSource != null)
		{
			SingletonBehaviour<ScreenshotCamera>.Instance.Capture(
				SingletonBehaviour<PlayerController>.Instance.ship.transform.position,
				GameContext.current.deathSourcePosition);
		}
		else
		{
			SingletonBehaviour<ScreenshotCamera>.Instance.Capture(
				SingletonBehaviour<PlayerController>.Instance.ship.transform.position);
		}

		UIController.Instance.flash.Show(context.endGameFlash, context.endGameFlashDuration);

		SingletonBehaviour<TimeController>.Instance.ShiftForDuration(0.5f, 1.0f);

		fsm.context.StartCoroutine(Wait(context.gameEndDelay, ()=>
		{
			SingletonBehaviour<TimeController>.Instance.timeScale = 1.0f;
			SingletonBehaviour<ScreenshotCamera>.Instance.SaveLastScreenshot(GameContext.current.score, ()=>
			{
				SingletonBehaviour<MissionService>.Instance.EndGame();
				AnalyticsService.EndGame(SingletonBehaviour<GameController>.Instance.activeShip.id, GameContext.current.score, GameContext.current.coinsCollected);
				GameTriggers.GameEnd(SingletonBehaviour<GameController>.Instance.activeShip, GameContext.current.score);
				context.PlayerExplosionComplete();
			});
		}));
	}

	public override void Update() 
	{

	}

	public override void OnExit() 
	{
		SingletonBehaviour<InputService>.Instance.isEnabled = true;
	}
}
