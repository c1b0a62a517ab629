/*
 * Lights an extra-ball target for 15 seconds after EXTRA_BALL_ACTIVATE. A hit while lit adds one
 * to extraBallCount and dispatches EXTRA_BALL_ACCUIRED. Update runs only while the target is lit
 * and ends the window on timeout; losing the ball also ends it.
 */
using UnityEngine;

public class ExtraBallController : MonoBehaviour
{
	public TableLightEmittingItem light1;
	
	private float timerValue=15;
	private float timerMax;
	private bool isActive;
	private EventForGame gameEvent=new EventForGame();
	
	private void Awake ()
	{	
		// Replaces any assigned light with the TableLightEmittingItem on this object.
		light1=gameObject.GetComponent<TableLightEmittingItem>();
	}

	// Use this for initialization
	private void Start ()
	{
		EventManager.gameEvent+=OnGameEvent;
		gameEvent.eventType=Constants.GameEvents.EXTRA_BALL_ACCUIRED;
		enabled=false;
	}

	private void OnDestroy()
	{
		EventManager.gameEvent-=OnGameEvent;
	}
	
	
	// Update is called once per frame
	private void Update () {
	
		if(Time.time>timerMax)
		{
			enabled=false;
			SetExtraBallActivation(false);
		}
			
	}
	
	public void OnGameEvent(EventForGame eventFromGame)
	{
		if(eventFromGame.eventType==Constants.GameEvents.BALL_LOST && isActive)
			SetExtraBallActivation(false);
			
		if(eventFromGame.eventType==Constants.GameEvents.EXTRA_BALL_ACTIVATE)
			SetExtraBallActivation(true);
	}

	private void OnCollisionEnter (Collision collision) {
		// Hits while the target is unlit do nothing.
		if(isActive)
		{
			SetExtraBallActivation(false);
			EventManager.dispatchGameEvent(gameEvent);

			ApplicationFactory.DTO.extraBallCount+=1;
		}
	}
	
	private void SetExtraBallActivation(bool makeActive)
	{
		isActive=makeActive;
		
		if(makeActive)
		{
			light1.BlinkHighLight(.3f);
			// Example: activated at Time.time 100, it expires once time passes 115; activating
			// again restarts the window.
			timerMax=Time.time+timerValue;
			enabled=true;
		}
		else
		{
			light1.Highlight(false);
			enabled=false;
		}
	}
}
