/*
 * At game end, reports the run's whole score as progress. With target 5000, a run scoring 1200
 * adds 1200 and Mission clamps the total at the target.
 */
using System;
using UnityEngine;

#region Config
[Serializable]
public class ObjectiveScoreConfig : ObjectiveConfig
{
	
	public override Objective ToObjective()
	{
		return new ObjectiveScore(this);
	}
}
#endregion

public class ObjectiveScore : Objective
{
	private ObjectiveScoreConfig config;
	private int totalScore;

	#region Setup
	public ObjectiveScore(ObjectiveScoreConfig config)
	{
		this.config = config;
	}
	#endregion
	
	protected override void BindEvents()
	{
	}
	
	protected override void UnbindEvents()
	{
	}
	
	public override void GameEnd()
	{
		Complete(GameContext.current.score);
	}
}
