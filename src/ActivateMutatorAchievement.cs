/*
 * Completes the first time a mutator whose id equals mutatorId is activated, listening on
 * GameTriggers.onActivateMutator between Register and Deregister.
 */
using UnityEngine;

public class ActivateMutatorAchievement : GameAchievement {
	public string mutatorId;

	private void Start()
	{
		
	}

	public override void Register()
	{
		GameTriggers.onActivateMutator += GameTriggers_onActivateMutator;
	}

	public override void Deregister()
	{
		GameTriggers.onActivateMutator -= GameTriggers_onActivateMutator;
	}

	void GameTriggers_onActivateMutator (GameMutator mutator)
	{
		if(mutator.id == mutatorId)
		{
			Complete();
		}
	}
}
