/*
 * Turns a click gesture on this input target into a MENU_SHOW game event, reusing one event object
 * for every dispatch.
 */
using UnityEngine;

public class PauseButtonInterpreter : MELVIZOInputInterpreterBase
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
			gameEvent.eventType = Constants.GameEvents.MENU_SHOW;
			EventManager.dispatchGameEvent(gameEvent);
		}
	}
}
