/*
 * Turns a click gesture on this input target into a MENU_HIDE game event, reusing one event object
 * for every dispatch.
 */
using UnityEngine;

public class CloseMenuInterpreter : MELVIZOInputInterpreterBase
{

	private EventForGame gameEvent =  new EventForGame();
	
	public void Start()
	{
		create();
	}

	public override void InputEvents(InputVO inputData)
	{
		gestureInterpreter.Interpret(inputData);
		
		if(gesture.type == Gesture.GestureType.CLICK)
		{
			gameEvent.eventType = Constants.GameEvents.MENU_HIDE;
			EventManager.dispatchGameEvent(gameEvent);
		}
	}

}
