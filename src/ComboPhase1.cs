/*
 * First step of a four-state combo chain: while active it lights light1. An ORBIT_RIGHT event
 * awards 10000 through the controller and moves to ComboPhase2, and end turns light1 off.
 */
using UnityEngine;

public class ComboPhase1 : SKState<ComboController>
{
	private int scoreingValue = 10000;
	
	public override void begin()
	{
		_machine.context.light1.Highlight( true );
	}
	
	public override void OnGameEvent(EventForGame eventFromGame)
	{
		// cascade events to game controller - eventFromGame.eventType
		
		if ( eventFromGame.eventType ==  Constants.GameEvents.ORBIT_RIGHT ){
			_machine.context.ComboAchieved( scoreingValue );
			_machine.changeState<ComboPhase2>();
		}
		
		// BALL_READY lights light1 again while this phase waits for its shot.
		if ( eventFromGame.eventType ==  Constants.GameEvents.BALL_READY ){
			_machine.context.light1.Highlight( true );
		}
	}
	
	public override void end()
	{
		_machine.context.light1.Highlight( false );
	}
}
