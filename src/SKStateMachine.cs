/*
 * Generic machine for SKState: holds the context, one instance of each state type (so a state keeps
 * its fields between visits), the current state and the one before it.
 */
using System;
using System.Collections.Generic;

public class SKStateMachine<T>
{
	public T context;

	private SKState<T> _currentState;
	private SKState<T> _previousState;
	private Dictionary<Type, SKState<T>> _states = new Dictionary<Type, SKState<T>>();

	public SKStateMachine(T context, SKState<T> initialState)
	{
		this.context = context;
		_states[initialState.GetType()] = initialState;
		_currentState = initialState;
		_currentState.setMachine(this);
		_currentState.begin();
	}

	//ends the current state and begins the state of type R
	public R changeState<R>() where R : SKState<T>, new()
	{
		SKState<T> state;
		if(!_states.TryGetValue(typeof(R), out state))
		{
			state = new R();
			state.setMachine(this);
			_states[typeof(R)] = state;
		}
		return (R)enterState(state);
	}

	//returns to the state that was current before the current one
	public void popState()
	{
		enterState(_previousState);
	}

	private SKState<T> enterState(SKState<T> state)
	{
		_currentState.end();
		_previousState = _currentState;
		_currentState = state;
		_currentState.begin();
		return state;
	}

	public void update()
	{
		_currentState.reason();
		_currentState.update();
	}

	public void OnGameEvent(EventForGame eventFromGame)
	{
		_currentState.OnGameEvent(eventFromGame);
	}
}
