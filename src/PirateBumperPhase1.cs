/*
 * First bumper phase: each pirate-bumper hit counts at a base value of 1000, and the state moves
 * to phase two after the fourth hit. A ball-out resets the count and returns both pirates to
 * passive.
 */
using UnityEngine;

public class PirateBumperPhase1 : SKState<PirateBumpersController>
{
	public PirateBumperPhase1()
	{
	}
	
	public override void begin()
	{
		Reset();
	}
	public void Reset()
	{
		_machine.context.hitCount = 0;
		_machine.context.currentScoringValue = 1000;
		_machine.context.pirate1.Passive();
		_machine.context.pirate2.Passive();
	}
	public override void OnGameEvent(EventForGame gameEvent)
	{
		if(gameEvent.eventType == Constants.GameEvents.PIRATE_BUMPERS)
		{
			_machine.context.hitCount++;
			_machine.context.sendUpdateScoreEvent();
			// The check is strictly greater-than, so hits 1 to 3 stay in this phase and the fourth
			// hit (count 4) switches state.
			if(_machine.context.hitCount > 3)
			{
				_machine.changeState<PirateBumperPhase2>();
			}
		}
		if(gameEvent.eventType == Constants.GameEvents.BALL_OUT)
		{
			Reset();
		}		
	}
	
	public override void end()
	{
	}
}
