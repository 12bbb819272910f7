/*
 * Base class for mission objectives. Activate stores the mission's callback and lets the subclass
 * bind its game events. Deactivate unbinds them and drops the callback. Complete forwards a
 * progress value only while a callback is set, and re-activating first deactivates.
 */
using System;
using UnityEngine;

public abstract class Objective
{
	private Action<int> onComplete;

	protected Objective()
	{
		
	}

	public bool isActive { get; private set; }

	public void Activate(Action<int> completeCallback)
	{
		if(isActive)
		{
			Deactivate();
		}

		onComplete = completeCallback;
		BindEvents();

		isActive = true;
	}

	public void Deactivate()
	{
		if(isActive)
		{
			onComplete = null;
			UnbindEvents();
			
			isActive = false;
		}
	}

	protected virtual void BindEvents()
	{
		
	}

	protected virtual void UnbindEvents()
	{
		
	}

	protected void Complete(int value = 1)
	{
		if(onComplete != null)
		{
			onComplete(value);
		}
	}

	public virtual void GameStart()
	{}

	public virtual void GameEnd()
	{}

	public virtual void Update()
	{}
}
