/*
 * Turns a click gesture on this input target into a LAUNCH_BALL game event, reusing one event
 * object for every dispatch.
 */
using UnityEngine;

public class BallLaunchInterpreter : MELVIZOInputInterpreterBase
{
	private EventForGame gameEvent = new EventForGame();
	
	public void Start()
	{
		create();
	}

	public override void InputEvents(InputVO inputData)
	{
		gestureInterpreter.Interpret(inputData);
		
		if(gesture.type == Gesture.GestureType.CLICK)
		{
			gameEvent.eventType = Constants.GameEvents.LAUNCH_BALL;
			EventManager.dispatchGameEvent(gameEvent);
		}
	}
}
