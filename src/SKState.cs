/*
 * Base for states of a generic machine: setMachine attaches the machine, begin and end bracket the
 * state, and reason runs before update.
 */
using UnityEngine;

public abstract class SKState<T>
{
	protected SKStateMachine<T> _machine;

	public abstract void begin();

	public void setMachine(SKStateMachine<T> machine)
	{
		_machine = machine;
	}

	public abstract void end();

	//allows for global event handling on top of any state
	public virtual void OnGameEvent(EventForGame eventFromGame)
    {

	}

	//update input before changing the state
	public virtual void reason()
	{

	}

	//update state
	public virtual void update()
	{

	}
}
