/*
 * A small state machine over a MonoBehaviour context. Each state is registered once by its type
 * and lists named transitions to other state types; Transition looks a name up in the current
 * state only and logs a warning if it is missing. The owner must call Update each frame, which
 * first enters any forced state and then updates the current one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FSM<T> where T : MonoBehaviour
{
	public T context { get; private set; }

	private Dictionary<Type, FSMState<T>> states = new Dictionary<Type, FSMState<T>>();
	private FSMState<T> current;
	private FSMState<T> pending;

	public FSM(T context)
	{
		this.context = context;
	}

	// The forced state is entered on the first Update, once every object of the scene is awake.
	public void RegisterState<S>(bool forceTransition = false) where S : FSMState<T>, new()
	{
		var state = new S();
		state.fsm = this;
		state.RegisterTransitions();
		states[typeof(S)] = state;

		if(forceTransition)
		{
			pending = state;
		}
	}

	public void Transition(string name)
	{
		Type target;
		if(current == null || !current.transitions.TryGetValue(name, out target))
		{
			Debug.LogWarning("No transition " + name + " from " + (current == null ? "nothing" : current.GetType().Name));
			return;
		}
		// The target type must have been registered, or the dictionary lookup throws.
		Enter(states[target]);
	}

	void Enter(FSMState<T> state)
	{
		if(current != null)
		{
			current.OnExit();
		}
		current = state;
		Debug.Log("Entering state " + state.GetType().Name);
		state.OnEnter();
	}

	public void Update()
	{
		if(pending != null)
		{
			var state = pending;
			pending = null;
			Enter(state);
		}

		if(current != null)
		{
			current.Update();
		}
	}

	public bool isInState<S>() where S : FSMState<T>
	{
		return current is S;
	}
}
