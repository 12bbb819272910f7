/*
 * Resets the game on entry and moves to the title state after a fixed one-second wait.
 */
using UnityEngine;

internal class GameLoadState : FSMState<GameController> 
{
	public override void RegisterTransitions() 
	{
		AddTransition<GameTitleState>("FINISHED");
	}
	public override void OnEnter() 
	{
		context.ResetForNewGame();

		context.StartCoroutine(Wait(1.0f, () => 
		{
			GameController.Instance.SplashComplete();
		}));
	}

}
