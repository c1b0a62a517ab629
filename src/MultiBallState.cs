/*
 * Ball-manager state for multiball. On entry it announces MULTI_BALL_STARTED, and after a
 * two-second coroutine it starts multiball on the manager, sets a 60-second deadline and enables
 * the manager. update keeps topping up the balls in play to ballInPlayCountMax, one launch at a
 * time. The state returns to SingleBallState when the deadline passes or the table tilts. end
 * announces MULTI_BALL_ENDED, stops the coroutine, disables the manager and has it clear the
 * remaining balls.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class MultiBallState : SKState<BallManager>
{	
	private EventForGame gameEvent = new EventForGame();
	
	private bool launchBallDelayComplete = true;
	
	private float launchBallDelayMax;
	private float launchBallDelay = 1.8f;
	
	private float MultiBallTimeMax;
	private float MultiBallTime = 60;
	private Coroutine delayToBegin;
	
	public override void begin()
	{
		gameEvent.eventType = Constants.GameEvents.MULTI_BALL_STARTED;
		EventManager.dispatchGameEvent( gameEvent );
		
		delayToBegin = _machine.context.StartCoroutine(DelayToBegin());
	}
	
	// give the table signal time to shutdown before reenable the balls
	IEnumerator DelayToBegin()
	{
		yield return new WaitForSeconds(2f);
		
		_machine.context.MultiBallStarted();
		launchBallDelayComplete = true;
		// The deadline is measured from the end of the two-second delay, not from begin.
		MultiBallTimeMax = Time.time + MultiBallTime;
		
		_machine.context.enabled = true;
	}
	
	public override void OnGameEvent( EventForGame eventFromGame )
	{
		if ( eventFromGame.eventType == Constants.GameEvents.BALL_SAVE_ACCUIRED ){
			_machine.context.ballSavePending = true;
		}
		
		if ( eventFromGame.eventType == Constants.GameEvents.BALL_SAVE_CANCELED ){
			_machine.context.ballSavePending = false;
		}
		
		if ( eventFromGame.eventType == Constants.GameEvents.EXTRA_BALL_ACCUIRED ){
			ApplicationFactory.DTO.ballsAvailable++;
		}
		
		if ( eventFromGame.eventType == Constants.GameEvents.BALL_OUT ){
			_machine.context.DeactivateBall( eventFromGame.gameObjectReference );
		}
		
		if ( eventFromGame.eventType == Constants.GameEvents.TABLE_TILT ){
			_machine.changeState<SingleBallState>();
		}
	}
	
	public override void update()
	{
		// Example: with a maximum of 3 and one ball in play, a ball launches now and the next
		// after 1.8 seconds. This continues until three are in play.
		if ( _machine.context.ballInPlayCount < _machine.context.ballInPlayCountMax ){
			
			if ( launchBallDelayComplete ){
				_machine.context.LaunchABall();
				launchBallDelayComplete = false;
				
				launchBallDelayMax = Time.time + launchBallDelay;
			} else {
				if ( Time.time > launchBallDelayMax ){
					launchBallDelayComplete = true;
				}
			}
		}
		
		// time is up, return to normal
		if ( Time.time > MultiBallTimeMax ){
			_machine.changeState<SingleBallState>();
		}
	}
	
	public override void end()
	{
		gameEvent.eventType = Constants.GameEvents.MULTI_BALL_ENDED;
		EventManager.dispatchGameEvent( gameEvent );
		
		// Stopping the coroutine keeps it from re-enabling the manager after the state has been
		// left within the first two seconds.
		_machine.context.StopCoroutine(delayToBegin);
		_machine.context.enabled = false;
		
		// empty balls left in play
		_machine.context.MultiBallEnded();
	}
	
}
