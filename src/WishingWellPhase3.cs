/*
 * Final wishing-well phase: each update dispatches a ball-lock event carrying the collision
 * object, until a multi-ball-ended event returns the machine to phase one.
 */
using UnityEngine;
public class WishingWellPhase3 : SKState<WishingWellController>
{
	private EventForGame gameEvent = new EventForGame();
	
	public WishingWellPhase3()
	{
	}
	
	public override void begin()
	{
		// The event type is set only once here, and update just refreshes the collision reference
		// before each dispatch.
		gameEvent.eventType = Constants.GameEvents.BALL_LOCK;
		_machine.context.lightPhase3.Highlight(true);
	}
	public override void OnGameEvent(EventForGame eventFromGame)
	{
		if(eventFromGame.eventType == Constants.GameEvents.MULTI_BALL_ENDED)
		{
			_machine.changeState<WishingWellPhase1>();
		}
	}
	public override void update()
	{
		gameEvent.gameObjectReference = _machine.context.collisionReference;
		EventManager.dispatchGameEvent(gameEvent);
	}
	public override void end()
	{
		_machine.context.lightPhase3.Highlight(false);
	}
}
