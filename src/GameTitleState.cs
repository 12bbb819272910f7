/*
 * Shows the title and resets the game once it appears. Dragging past the threshold starts play,
 * and RELOAD re-enters this state to reset with a newly set ship.
 */
using UnityEngine;

internal class GameTitleState : FSMState<GameController> 
{
	public override void RegisterTransitions() 
	{
		AddTransition<GamePlayState>("FINISHED");
		AddTransition<GameTitleState>("RELOAD");
	}

	public override void OnEnter() 
	{
		InputService.enableAutoFire = true;
		UIController.Instance.title.Show(() => 
		{
			context.ResetForNewGame();
		});
	}

	public override void Update()
	{
		// The drag offset reads zero while input is disabled, so play cannot start then.
		if(InputService.dragOffset.magnitude >= context.dragDistanceStartThreshold)
		{
			fsm.Transition("FINISHED");
		}
	}

	public override void OnExit() 
	{
		UIController.Instance.title.Hide();
	}
}
