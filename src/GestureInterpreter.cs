/*
 * Classifies a touch sequence into a gesture by updating one shared Gesture object on each InputVO
 * it receives. Began resets the gesture and records the start time and position, and every call
 * refreshes the elapsed time. Moved marks the touch as moving and switches it to DRAG once past
 * the click time limit. Ended or Canceled picks CLICK, a swipe or NONE from distance and time, and
 * Stationary always overrides to STATIONARY. The gesture field must be assigned before Interpret
 * is called, since it is dereferenced on every call.
 */
using UnityEngine;


[System.Serializable]
public class GestureInterpreter : ScriptableObject
{
	public Gesture gesture;
	public float clickGestureTimeMax = 0.3f;
	public float minMovementForClick = 650f;
	public float swipeGestureTimeMax = 0.8f;
	
	public void setGesture(Gesture gesture){
		this.gesture = gesture;
	}
	
	public void Interpret(InputVO inputData){
		
		//Begin
		if( inputData.phase == TouchPhase.Began ) {
			gesture.type = Gesture.GestureType.NONE;
			gesture.timeStart = Time.realtimeSinceStartup;
			gesture.validateMovement = false;
			gesture.startPosition = inputData.position;
		}
		
		gesture.timeTotal = Time.realtimeSinceStartup - gesture.timeStart;
		
		// Move
		if( inputData.phase == TouchPhase.Moved ) {
			gesture.validateMovement = true;
			if( gesture.timeTotal > clickGestureTimeMax ){
				gesture.type = Gesture.GestureType.DRAG;
			}
		}
		
		//End	
		if( inputData.phase == TouchPhase.Ended || inputData.phase == TouchPhase.Canceled ) {
			if( gesture.validateMovement ){
				// The squared distance is compared directly with minMovementForClick, so 650
				// allows about 25.5 pixels of drift. For example, a 20-pixel move gives 400, which
				// still counts as a click if it is fast enough.
				float distanceSquared = (gesture.startPosition - inputData.position).sqrMagnitude;				
				
				if( distanceSquared <= minMovementForClick ){
					//Click
					if( gesture.timeTotal < clickGestureTimeMax ){
						gesture.type = Gesture.GestureType.CLICK;
					}else{
						gesture.type = Gesture.GestureType.NONE;
					}
				}else if (gesture.timeTotal < swipeGestureTimeMax ){
					// For swipes, distanceSquared is reused to hold the plain horizontal distance,
					// and the vertical distance replaces the direction only when it is larger. For
					// example, dx = +100 and dy = -150 gives SWIPE_DOWN.
					if(inputData.position.x > gesture.startPosition.x ){
						gesture.type = Gesture.GestureType.SWIPE_RIGHT;
						//Horizontal Swipe
						distanceSquared = inputData.position.x - gesture.startPosition.x;
					}else{
						gesture.type = Gesture.GestureType.SWIPE_LEFT;	
						//Horizontal Swipe
						distanceSquared = gesture.startPosition.x - inputData.position.x;
					}
					
					
					if( inputData.position.y > gesture.startPosition.y ){
						
						float vertDistance = inputData.position.y - gesture.startPosition.y;
						if( vertDistance > distanceSquared ){
							gesture.type = Gesture.GestureType.SWIPE_UP;				
						}
					}else{
						float vertDistance = gesture.startPosition.y-inputData.position.y;
						if( vertDistance > distanceSquared ){
							gesture.type = Gesture.GestureType.SWIPE_DOWN;	
						}
					}
				}else{
					gesture.type = Gesture.GestureType.NONE;
				}
			}else{
				// When no Moved phase occurred, only the elapsed time decides between CLICK and
				// NONE.
				if( gesture.timeTotal < clickGestureTimeMax ){
					gesture.type = Gesture.GestureType.CLICK;
				}else{
					gesture.type = Gesture.GestureType.NONE;
				}
			}
		}
		
		if( inputData.phase == TouchPhase.Stationary ) {
			gesture.type = Gesture.GestureType.STATIONARY;
		}
	}
	
}
