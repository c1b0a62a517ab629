/*
 * A configurable checkbox. Start finds the checkbox_yes and checkbox_no children and shows
 * currentState. A click changes the state, calls the optional receiver with it, then dispatches
 * eventType unless it is NONE.
 */
using UnityEngine;

public class CheckBoxGeneric : MELVIZOInputInterpreterBase
{
	public System.Action <bool>receiver;
	public bool currentState = true;
	public GameObject checkbox_no;
	public GameObject checkbox_yes;
	public bool canToggle = true;
	public Constants.GameEvents eventType;
	
	private EventForGame gameEvent = new EventForGame();
	
	public void Start()
	{
		create();
		checkbox_no = transformCache.Find("checkbox_no").gameObject;
		checkbox_yes = transformCache.Find("checkbox_yes").gameObject;
		
		SetState(currentState);
	}

	/// <summary>
	/// Only updates the field and the two child objects; it never notifies receiver or dispatches.
	/// </summary>
	public void SetState(bool newState)
	{
		currentState = newState;
		
		if(currentState)
		{
			checkbox_yes.active = true;
			checkbox_no.active = false;
		}else
		{
			checkbox_yes.active = false;
			checkbox_no.active = true;
		}
	}
	
	public override void InputEvents(InputVO inputData)
	{
		gestureInterpreter.Interpret(inputData);
		
		if(gesture.type == Gesture.GestureType.CLICK)
		{
			// With canToggle set, each click flips the state. Without it, a click can only turn
			// the box on, so a checked box ignores clicks the way a radio button does.
			if(canToggle)
			{
				SetState(!currentState);
				
				if(receiver != null)
				{
					receiver(currentState);
				}
				
				if(eventType != Constants.GameEvents.NONE)
				{
					gameEvent.eventType = eventType;
					EventManager.dispatchGameEvent(gameEvent);
				}
			}else
			{
				if(!currentState)
				{
					SetState(!currentState);
				
					if(receiver != null)
					{
						receiver(currentState);
					}
				
					if(eventType != Constants.GameEvents.NONE)
					{
						gameEvent.eventType = eventType;
						EventManager.dispatchGameEvent(gameEvent);
					}
				}
			}
		}
	}
}
