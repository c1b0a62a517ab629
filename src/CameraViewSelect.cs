/*
 * A camera view option that acts like a radio button. A click while unchecked checks it and
 * dispatches CAMERA_VIEW_CHANGE; a click while already checked does nothing.
 */
using UnityEngine;

public class CameraViewSelect : MELVIZOInputInterpreterBase
{
	public bool currentState = false;
	public GameObject checkbox_no;
	public GameObject checkbox_yes;
	private EventForGame gameEvent = new EventForGame();
	public Constants.GameEvents eventType;
	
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
		
		// Clicks are ignored once checked, so input alone never unchecks it; only a SetState call
		// can clear it.
		if(gesture.type == Gesture.GestureType.CLICK && !currentState)
		{
			currentState = true;
			SetState(currentState);
		
			// This object's tag names the chosen view for listeners.
			gameEvent.data_string_1 = gameObject.tag;
			gameEvent.eventType = Constants.GameEvents.CAMERA_VIEW_CHANGE;
			EventManager.dispatchGameEvent(gameEvent);
		}
	}
}
