/*
 * Adds one progress for each mission completed, whichever mission it is.
 */
using UnityEngine;

public class CompleteMissionAchievement : GameAchievement {

	private void Start()
	{
		
	}

	public override void Register()
	{
		GameTriggers.onCompleteMission += GameTriggers_onCompleteMission;
	}

	public override void Deregister()
	{
		GameTriggers.onCompleteMission -= GameTriggers_onCompleteMission;
	}

	void GameTriggers_onCompleteMission (Mission mission)
	{
		IncrementProgress();
	}
}
