/*
 * Starts a round on entry. Spawning begins, analytics and mission tracking record the start, and
 * gameplay UI replaces the title elements. The pause button is hidden again on exit.
 */
using UnityEngine;

internal class GamePlayState : FSMState<GameController> 
{
	public override void RegisterTransitions() 
	{
		AddTransition<GameEndingState>("FINISHED");
	}

	public override void OnEnter() 
	{
		SpawnController.Instance.StartSpawn();
		
		// Crossover ships are reported in addition to the regular start event.
		if(context.activeShip.isCrossover)
		{
			AnalyticsService.CrossoverPlay(context.activeShip.id);
		}

		AnalyticsService.StartGame(context.activeShip.id);
		UIController.Instance.score.Show();
		UIController.Instance.pause.ShowButton(true);
		UIController.Instance.dragHint.gameObject.SetActive(false);
		UIController.Instance.title.HideLogo();

		UIController.Instance.gameOver.missionSummary.SetStartingData();
		MissionService.Instance.StartGame();

		GameTriggers.GameStart(context.activeShip);
	}

	public override void OnExit()
	{
		UIController.Instance.pause.ShowButton(false);
	}
}
