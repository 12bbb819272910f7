/*
 * Runs the death sequence. Input is disabled, the death trigger fires, a screenshot is captured
 * and the screen flashes. After gameEndDelay, time scale is restored, the screenshot is saved and
 * the result is reported before the controller moves on to game over.
 */
using UnityEngine;

internal class GameEndingState : FSMState<GameController> 
{
	public override void RegisterTransitions() 
	{
		AddTransition<GameOverState>("FINISHED");
	}

	public override void OnEnter() 
	{
		InputService.Instance.isEnabled = false;

		GameTriggers.PlayerDeath(GameController.Instance.activeShip);

		// The death source position is added to the capture only when a source was recorded;
		// otherwise the capture is framed on the ship alone.
		if(GameContext.current.deathSource != null)
		{
			ScreenshotCamera.Instance.Capture(
				PlayerController.Instance.ship.transform.position,
				GameContext.current.deathSourcePosition);
		}
		else
		{
			ScreenshotCamera.Instance.Capture(
				PlayerController.Instance.ship.transform.position);
		}

		UIController.Instance.flash.Show(context.endGameFlash, context.endGameFlashDuration);

		TimeController.Instance.ShiftForDuration(0.5f, 1.0f);

		fsm.context.StartCoroutine(Wait(context.gameEndDelay, ()=>
		{
			TimeController.Instance.timeScale = 1.0f;
			ScreenshotCamera.Instance.SaveLastScreenshot(GameContext.current.score, ()=>
			{
				MissionService.Instance.EndGame();
				AnalyticsService.EndGame(GameController.Instance.activeShip.id, GameContext.current.score, GameContext.current.coinsCollected);
				GameTriggers.GameEnd(GameController.Instance.activeShip, GameContext.current.score);
				context.PlayerExplosionComplete();
			});
		}));
	}

	public override void Update() 
	{

	}

	/// <summary>
	/// Input is enabled again on exit, so it is available on the game over screen.
	/// </summary>
	public override void OnExit() 
	{
		InputService.Instance.isEnabled = true;
	}
}
