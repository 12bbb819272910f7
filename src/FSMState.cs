/*
 * Base for FSM states: the machine sets fsm before calling RegisterTransitions, which fills the
 * name-to-type map through AddTransition. Wait is a coroutine body that runs an action after a
 * delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class FSMState<T> where T : MonoBehaviour
{
	public FSM<T> fsm { get; internal set; }
	public T context { get { return fsm.context; } }

	internal Dictionary<string, Type> transitions = new Dictionary<string, Type>();

	public abstract void RegisterTransitions();

	protected void AddTransition<S>(string name) where S : FSMState<T>
	{
		transitions[name] = typeof(S);
	}

	public virtual void OnEnter()
	{
	}

	public virtual void OnExit()
	{
	}

	public virtual void Update()
	{
	}

	protected IEnumerator Wait(float seconds, Action action)
	{
		yield return new WaitForSeconds(seconds);
		action();
	}
}
