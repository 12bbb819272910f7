/*
 * Base for achievements whose completion is stored in PlayerProfile under id; subclasses attach
 * event handlers in Register, and Complete records the result, runs OnComplete, then detaches and
 * disables the component.
 */
using UnityEngine;


public abstract class BaseAchievement : MonoBehaviour {
	public string id;

	public bool isComplete {
		get {
			return PlayerProfile.HasCompletedAchievement(id);
		}
	}

	protected void Complete()
	{
		// The guard means repeated triggers after completion do nothing, since isComplete reads
		// the profile.
		if(!isComplete)
		{
			PlayerProfile.CompleteAchievement(id);
			OnComplete();
			Deregister();
			enabled = false;
		}
	}

	public virtual void LoadComplete()
	{

	}

	public virtual void Register()
	{

	}

	public virtual void Deregister()
	{

	}

	protected virtual void OnComplete()
	{

	}
}
