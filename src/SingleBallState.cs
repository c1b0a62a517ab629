using UnityEngine;


public class SingleBallState : SKState<BallManager>
{
	
	private EventForGame gameEvent = new EventForGame();
	
	private int ballsLocked;
	
	private float launchBallDelayMax;
	private float launchBallDelay = 2f;
	
	public override void begin()
	{
		_machine.context.enabled = false;
		ballsLocked = 0;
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
		
		// if like the multi ball start animation other things can lock me
		
		if ( eventFromGame.eventType == Constants.GameEvents.BALL_LOCK ){
			
			_machine.context.DeactivateBall( eventFromGame.gameObjectReference );
			
			ballsLocked++;
			
			// send game event to tell UI about new lock
			if ( ballsLocked == 1 ){
				gameEvent.eventType = Constants.GameEvents.DMD_BALL_LOCK_1;
				_machine.context.PlayBallLockAudio();
			}
			if ( ballsLocked == 2 ){
				gameEvent.eventType = Constants.GameEvents.DMD_BALL_LOCK_2;
				_machine.context.PlayBallLockAudio();
			}
			if ( ballsLocked == 3 ){
				gameEvent.eventType = Constants.GameEvents.DMD_BALL_LOCK_3;
				_machine.context.PlayBallLockAudio();
			}
			EventManager.dispatchGameEvent( gameEvent );
			
			// test for multiball start, else relaunch next ball within time delay
			if ( ballsLocked == _machine.context.ballInPlayCountMax ){
				_machine.changeState<MultiBallState>();
				
			} else if ( _machine.context.ballInPlayCount == 0 ){
				launchBallDelayMax = Time.time + launchBallDelay;
				_machine.context.enabled = true;
			}
			
		}
		
		// a ball hit the ball_launcher when nothing is there
		if ( eventFromGame.eventType == Constants.GameEvents.SHOOT_AGAIN ){
			
			// when deactivating an empty rigidbody with no transform position or rotation
			// that when you call activateBall() it clears velocity force before moving position! get it :)
			_machine.context.DeactivateBall( eventFromGame.gameObjectReference );
			
			// relaunch next ball within time delay
			if ( _machine.context.ballInPlayCount == 0 ){
				launchBallDelayMax = Time.time + launchBallDelay;
				_machine.context.enabled = true;
			}
		}
		
		if ( eventFromGame.eventType == Constants.GameEvents.BALL_OUT ){
			
			_machine.context.DeactivateBall( eventFromGame.gameObjectReference );
			
			// make sure my camera watching works if only one ball remains
			if ( _machine.context.ballInPlayCount == 1 ){
				gameEvent.eventType = Constants.GameEvents.ACTIVE_BALL;
				gameEvent.gameObjectReference = _machine.context.GetActiveBall();
				EventManager.dispatchGameEvent( gameEvent );
				
				gameEvent.eventType = Constants.GameEvents.SINGLE_BALL;
				EventManager.dispatchGameEvent( gameEvent );
			}
			
			if ( _machine.context.ballInPlayCount == 0 ){
				
				// save the ball!
				if ( _machine.context.ballSavePending ){
					_machine.context.ballSavePending = false;
					// relaunch next ball within time delay
					launchBallDelayMax = Time.time + launchBallDelay;
					_machine.context.enabled = true;
					
					gameEvent.eventType = Constants.GameEvents.BALL_SAVE_USED;
					EventManager.dispatchGameEvent( gameEvent );
					
				// you are out!
				} else {
					
					// we just want to show something instead of the SCORE VIEW
					gameEvent.eventType = Constants.GameEvents.DMD_BALL_LOST;
					EventManager.dispatchGameEvent( gameEvent );
					
					gameEvent.eventType = Constants.GameEvents.BALL_LOST;
					EventManager.dispatchGameEvent( gameEvent );
					
					ApplicationFactory.DTO.ballsAvailable--;
					if ( ApplicationFactory.DTO.ballsAvailable == 0 ){
						gameEvent.eventType = Constants.GameEvents.GAME_OVER;
						EventManager.dispatchGameEvent( gameEvent );
					}
				}
			}
		}
	}
	
	public override void update()
	{
		// move a ball in there if there is one
	
		if ( Time.time > launchBallDelayMax ) {
			_machine.context.enabled = false;
			_machine.context.LaunchABall();
		}
	}
	
	public override void end()
	{
	}

}
