/*
 * On a click, passes this button's index to the optional receiver, so one handler can tell several
 * such buttons apart, and dispatches eventType unless it is NONE.
 */
using UnityEngine;

public class ButtonListGenericAction : MELVIZOInputInterpreterBase
{
	public System.Action <int>receiver;
	public int index = 0;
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
			if (receiver != null)
			{
				receiver(index);
			}
			
			if (eventType != Constants.GameEvents.NONE)
			{
				gameEvent.eventType = eventType;
				EventManager.dispatchGameEvent(gameEvent);
			}
		}
	}
}
