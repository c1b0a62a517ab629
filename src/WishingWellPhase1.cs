/*
 * First wishing-well award: an update adds 100000 times the current multiplier to the score, shows
 * that amount on the two-line display and grants a shoot-again. It then advances to phase two, so
 * the award is given once per visit.
 */
using UnityEngine;
public class WishingWellPhase1 : SKState<WishingWellController> 
{
	private ApplicationDataDTO DTO;
	private EventForGame gameEvent = new EventForGame();
	private int scoringValue = 100000;
	
	public WishingWellPhase1()
	{
	}
	
	public override void begin()
	{
		gameEvent.data_string_1 = "LUCKY SHOT";
		_machine.context.lightPhase1.Highlight(true);
	}

	public override void OnGameEvent(EventForGame eventFromGame)
	{
		if(eventFromGame.eventType == Constants.GameEvents.NEW_GAME)
		{ 
			_machine.context.lightPhase1.Highlight(true);
		}		
	}
	public override void update()
	{
		DTO = ApplicationFactory.DTO;
		// With a multiplier of 2, this adds 200000 and the display shows "200000".
		DTO.scoreCurrent += scoringValue*DTO.multiplierCurrent;
		gameEvent.eventType = Constants.GameEvents.DMD_TWOLINE_TEXT;
		gameEvent.data_string_2 = string.Empty + scoringValue*DTO.multiplierCurrent;
		EventManager.dispatchGameEvent(gameEvent);
		// The same event object is reused, so data_string_1 from begin and data_string_2 stay set
		// while only the event type changes between dispatches.
		gameEvent.eventType = Constants.GameEvents.SHOOT_AGAIN;
		gameEvent.gameObjectReference = _machine.context.collisionReference;
		EventManager.dispatchGameEvent(gameEvent);
		_machine.changeState<WishingWellPhase2>();
	}
	public override void end()
	{
		_machine.context.lightPhase1.Highlight(false);
	}
}
