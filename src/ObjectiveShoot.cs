/*
 * Adds the bullet count of every shot as progress, but only between GameStart and GameEnd. A shot
 * firing three bullets adds three, so progress reflects bullets fired rather than trigger presses.
 */
using UnityEngine;

#region Config
[System.Serializable]
public class ObjectiveShootConfig : ObjectiveConfig
{
	public override Objective ToObjective()
	{
		return new ObjectiveShoot(this);
	}
}
#endregion

public class ObjectiveShoot : Objective
{
	private ObjectiveShootConfig config;
	private bool isPlaying;

	#region Setup
	public ObjectiveShoot(ObjectiveShootConfig config)
	{
		this.config = config;
	}
	#endregion

	protected override void BindEvents ()
	{
		PlayerShooter.onShoot += onShoot;
	}
	
	protected override void UnbindEvents ()
	{
		PlayerShooter.onShoot -= onShoot;
	}

	void onShoot (int bullets)
	{
		if(!isPlaying) return;

		Complete(bullets);
	}
	
	public override void GameStart()
	{
		isPlaying = true;
	}

	public override void GameEnd()
	{
		isPlaying = false;
	}
}
