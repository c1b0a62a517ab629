/*
 * On a click, calls the optional receiver with true and, unless eventType is NONE, dispatches that
 * event type; either, both or neither may be configured.
 */
using UnityEngine;

public class ButtonGenericAction : MELVIZOInputInterpreterBase
{
	public System.Action <bool>receiver;
	public Constants.GameEvents eventType;
	
	private EventForGame gameEvent = new EventForGame();
	
	public void Start()
	{
		create();
	}

	public override void InputEvents(InputVO inputData)
	{
		gestureInterpreter.Interpret(inputData);
		
		if (gesture.type == Gesture.GestureType.CLICK)
		{
			if(receiver != null)
			{
				receiver(true);
			}
			
			if(eventType != Constants.GameEvents.NONE)
			{
				gameEvent.eventType = eventType;
				EventManager.dispatchGameEvent(gameEvent);
			}
		}
	}

}
