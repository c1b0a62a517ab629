/*
 * Drags the DMD transform in world x and y by each drag's input delta, and snaps it back to the
 * position saved in Awake on a click.
 */
using UnityEngine;

public class DMDDragInterpreter : MELVIZOInputInterpreterBase
{
	public Transform DMD;
	private Vector3 defaultDMDPosition;

	private void Awake()
	{
		defaultDMDPosition = DMD.position;
	}
	
	public override void InputEvents(InputVO inputData)
	{
		gestureInterpreter.Interpret(inputData);
				
		if(gesture.type == Gesture.GestureType.DRAG)
		{
			Vector3 newPos = DMD.position;
			newPos.x += inputData.deltaPosition.x;
			newPos.y += inputData.deltaPosition.y;
			DMD.position = newPos;
		}
		
		if(gesture.type == Gesture.GestureType.CLICK)
		{
			DMD.position = defaultDMDPosition;
		}

	}
	
}
