/*
 * Handles touches on the play field. A touch that begins on the left half of the screen raises
 * both left flippers, and one on the right raises the right pair. Ending or cancelling the touch
 * lowers whichever pair was raised last. The same input then goes to the gesture interpreter, and
 * left, right and up swipes dispatch the matching NUGE_TABLE events.
 */
using UnityEngine;

public class PlayFieldInputTarget : MELVIZOInputInterpreterBase
{
	public FlipperCapsule flipperLeftBottom;
	public FlipperCapsule flipperRightBottom;
	public FlipperCapsule flipperLeftTop;
	public FlipperCapsule flipperRightMiddle;
	
	private FlipperCapsule currentFlipper1;
	private FlipperCapsule currentFlipper2;
	
	public float screenWidthHalf;
	
	private EventForGame gameEvent =  new EventForGame();


	public void Start()
	{
		create();
		// Integer division: a width of 1025 gives 512, so touches at x 512 or more count as the
		// right half.
		screenWidthHalf = Screen.width/2;
	}
		
	public override void InputEvents(InputVO inputData)
	{
		
		if(inputData.phase == TouchPhase.Began)
		{
			if(inputData.position.x < screenWidthHalf)
			{
				flipperLeftBottom.Animate(true);
				flipperLeftTop.Animate(true);
				
				
				currentFlipper1 =  flipperLeftBottom;
				currentFlipper2 =  flipperLeftTop;

			}else
			{
				flipperRightBottom.Animate(true);
				flipperRightMiddle.Animate(true);
				
		
				currentFlipper1 = flipperRightBottom;
				currentFlipper2 = flipperRightMiddle;
			}
		}
		
		if(inputData.phase == TouchPhase.Ended || inputData.phase == TouchPhase.Canceled)
		{
			currentFlipper1.Animate(false);
			currentFlipper2.Animate(false);
		}
		
		
		gestureInterpreter.Interpret(inputData);
		
		if(gesture.type == Gesture.GestureType.SWIPE_LEFT)
		{
			gameEvent.eventType = Constants.GameEvents.NUGE_TABLE_LEFT;
			EventManager.dispatchGameEvent(gameEvent);
		}
		
		if(gesture.type == Gesture.GestureType.SWIPE_RIGHT)
		{
			gameEvent.eventType = Constants.GameEvents.NUGE_TABLE_RIGHT;
			EventManager.dispatchGameEvent(gameEvent);
		}
		
		if(gesture.type == Gesture.GestureType.SWIPE_UP)
		{
			gameEvent.eventType = Constants.GameEvents.NUGE_TABLE_UP;
			EventManager.dispatchGameEvent(gameEvent);			
		}
	}

}
