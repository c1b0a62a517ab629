/*
 * Switches a set of child trigger volumes on and off and turns their hits into
 * CAMERA_TRACK_BALL_STARTED and ENDED events. Awake links each child back here and enables them
 * all. ACTIVATE and DEACTIVATE events toggle the triggers, but during multi-ball a request is only
 * remembered and then applied when SINGLE_BALL arrives. Track dispatches only when isTracking
 * changes, so repeated hits in one direction send a single event.
 */
using UnityEngine;

public class CamTrackComponent : MonoBehaviour
{
	private CamTrackTrigger[] triggers;
	private bool isTracking;
	private bool activeStateCurrent = false;
	/// <summary>
	/// The activation state to restore once multi-ball ends.
	/// </summary>
	private bool activeStateStored = false;

	/// <summary>
	/// The last mode event seen (MULTI_BALL_STARTED, SINGLE_BALL or NEW_GAME). Until one arrives,
	/// it holds the enum's zero value.
	/// </summary>
	private Constants.GameEvents gameState;

	private EventForGame gameEvent = new EventForGame();

	private void Awake()
	{
		triggers = gameObject.GetComponentsInChildren<CamTrackTrigger>();
		
		foreach(CamTrackTrigger trigger in triggers)
		{
			trigger.camTrackComponent = this;
			
			trigger.enabled =false;
			trigger.gameObject.active = false;
		}
		
		EventManager.gameEvent += OnGameEvent;
	
		setActivation(true);
		
		
	}

	private void OnDestroy()
	{
		EventManager.gameEvent -= OnGameEvent;
	}
	
	private void OnGameEvent(EventForGame eventFromGame)
	{
		if(eventFromGame.eventType == Constants.GameEvents.CAMERA_TRACK_BALL_ACTIVATE)
		{
			if(gameState != Constants.GameEvents.MULTI_BALL_STARTED)
			{
				if(activeStateCurrent == false)
				{
					setActivation(true);
				}
			}
			else
			{
				activeStateStored = true;
			}
		}
		
		if(eventFromGame.eventType == Constants.GameEvents.CAMERA_TRACK_BALL_DEACTIVATE)
		{
			if(gameState != Constants.GameEvents.MULTI_BALL_STARTED)
			{
				
				if(activeStateCurrent == true)				
				{
					setActivation(false);
					
					// Clears isTracking so the next start trigger sends STARTED again. ENDED is
					// sent here because setActivation itself dispatches nothing.
					isTracking = activeStateCurrent;
			
				
					gameEvent.eventType = Constants.GameEvents.CAMERA_TRACK_BALL_ENDED;
			
					EventManager.dispatchGameEvent(gameEvent);
				}
			}
			else
			{
				activeStateStored = false;
			}
		}
		
		//Ball Mode Related Events
		if(eventFromGame.eventType == Constants.GameEvents.MULTI_BALL_STARTED)
		{
			gameState = eventFromGame.eventType;
			// Records whether tracking was on before multi-ball, so SINGLE_BALL can restore it.
			activeStateStored = activeStateCurrent;
			setActivation(false);
		}
		
		if(eventFromGame.eventType == Constants.GameEvents.SINGLE_BALL)
		{
			gameState = eventFromGame.eventType;
			setActivation(activeStateStored);
		}
		
		if(eventFromGame.eventType == Constants.GameEvents.NEW_GAME)
		{
			gameState = eventFromGame.eventType;	
		}
		
	}

	private void setActivation(bool makeActive)
	{
		activeStateCurrent = makeActive;	
		foreach(CamTrackTrigger trigger in this.triggers)
		{
			trigger.enabled = activeStateCurrent;
			
			trigger.gameObject.active = activeStateCurrent;
		}
	}

	//called from the trigger;
	public void Track(bool isStartStop)
	{
		if(isStartStop)
		{
			if(isTracking == false)
			{
				isTracking = true;
			
				gameEvent.eventType = Constants.GameEvents.CAMERA_TRACK_BALL_STARTED;
				EventManager.dispatchGameEvent(gameEvent);
			}
		}else
		{
			if(isTracking == true)
			{
				isTracking = false;
			
				gameEvent.eventType = Constants.GameEvents.CAMERA_TRACK_BALL_ENDED;
				EventManager.dispatchGameEvent(gameEvent);
			}
		}
	}

}
