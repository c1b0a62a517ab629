/*
 * A checkbox for ball tracking. Start finds the yes/no child objects and shows currentState. Each
 * click flips the state and dispatches CAMERA_TRACK_BALL_ACTIVATE or DEACTIVATE to match.
 */
using UnityEngine;

public class CameraBallTrackButton : MELVIZOInputInterpreterBase
{
	public bool currentState = true;
	
	public GameObject checkbox_no;
	public GameObject checkbox_yes;
	
	private EventForGame gameEvent = new EventForGame();
	
	
	public void Start()
	{
		create();
		checkbox_no = transformCache.Find("checkbox_no").gameObject;
		checkbox_yes = transformCache.Find("checkbox_yes").gameObject;
		
		SetState(currentState);
	}
	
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
			// The state flips before the event is chosen, so the event reflects the new value.
			SetState(!currentState);
			if(currentState)
			{
				gameEvent.eventType = Constants.GameEvents.CAMERA_TRACK_BALL_ACTIVATE;
			}else
			{
				gameEvent.eventType = Constants.GameEvents.CAMERA_TRACK_BALL_DEACTIVATE;
			}
			
			
			
			EventManager.dispatchGameEvent(gameEvent);
		}
	}
}
