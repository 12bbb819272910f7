/*
 * Stops spawning, shows the results and submits the round's score to the active leaderboard;
 * FINISHED returns to the title.
 */
using UnityEngine;

internal class GameOverState : FSMState<GameController> 
{
	public override void RegisterTransitions() 
	{
		AddTransition<GameTitleState>("FINISHED");
	}

	public override void OnEnter() 
	{
		SpawnController.Instance.StopSpawn();
		UIController.Instance.score.Highlight();
		UIController.Instance.gameOver.Show();
		GameSocialService.Instance.SubmitScore(GameContext.current.score);
	}

}
