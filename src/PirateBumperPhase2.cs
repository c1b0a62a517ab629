/*
 * Armed bumper phase: both pirates go on guard and each hit scores 5000 and makes them attack. The
 * state pops when a ball is ready or after 20 seconds without a hit, and end clears the enabled
 * flag that begin set.
 */
using UnityEngine;

public class PirateBumperPhase2 : SKState<PirateBumpersController>
{
	private float timeForActivityStart;
	private float timeForActivityMax = 20;
	
	public PirateBumperPhase2()
	{
	}
	
	public override void begin()
	{
		_machine.context.pirate1.OnGaurd();
		_machine.context.pirate2.OnGaurd();
		_machine.context.PlayOnGaurdAudio();
		_machine.context.currentScoringValue = 5000;
		timeForActivityStart = Time.time;
		_machine.context.enabled  = true;
	}
	public override void OnGameEvent(EventForGame gameEvent)
	{
		if(gameEvent.eventType == Constants.GameEvents.PIRATE_BUMPERS)
		{
			// Each hit restarts the idle timer, so the 20-second limit counts from the last hit
			// rather than from begin.
			timeForActivityStart = Time.time;
			_machine.context.hitCount++;
			_machine.context.sendUpdateScoreEvent();
			bool miss1 = _machine.context.pirate1.Attack();
			_machine.context.pirate2.Attack();
			// Only pirate1's Attack result decides whether the sword-fight audio plays.
			if(!miss1)
			{
				_machine.context.PlaySwordFightAudio();
			}
		}
		if(gameEvent.eventType == Constants.GameEvents.BALL_READY)
		{
			_machine.popState();
		}
	}
	public override void update()
	{
		if(Time.time - timeForActivityStart > timeForActivityMax)
		{
			_machine.popState();
		}
	}
	public override void end()
	{
		_machine.context.enabled = false;
	}
}
