/*
 * Lets the player drag this display by touch. Each input goes to the gesture interpreter and the
 * resulting gesture is read: a DRAG shifts the world position by the input's x and y delta, and a
 * CLICK restores the local position saved in Start.
 */
using UnityEngine;

public class DMDInterpreter : MELVIZOInputInterpreterBase
{
	private Vector3 defaultPosition ;
	public MELVIZODisplay containerCache;
	
	public void Start(){
		create();
		// This is captured once after create(), so every click returns to the same spot.
		defaultPosition = transformCache.localPosition;
		containerCache = gameObject.GetComponent<MELVIZODisplay>();
		containerCache.calculateScreenRect();
	}
	
	public override void InputEvents( InputVO inputData ){
		
		gestureInterpreter.Interpret(inputData);
		
		// rule section - here is where I can make changes
		if ( gesture.type == Gesture.GestureType.DRAG ){
			Vector3 tPosition = transformCache.position;
			tPosition.x += inputData.deltaPosition.x;
			tPosition.y += inputData.deltaPosition.y;
			transformCache.position = tPosition;
		}
		
		if ( gesture.type == Gesture.GestureType.CLICK ){
			transformCache.localPosition = defaultPosition;
		}
	}
}
