/*
 * Grants a ball save for 15 seconds at each PLAY, and another when all four lanes have been passed
 * while no save is active. LaneTrigger children report through Trigger, which lights each lane
 * once. SetBallSaveActivation blinks or clears the save light and dispatches BALL_SAVE_ACCUIRED or
 * BALL_SAVE_CANCELED. Update runs only during the launch window to time it out, and BALL_LOST or
 * BALL_SAVE_USED clears the lanes and lights.
 */
using UnityEngine;

public class LaneTriggerController : MonoBehaviour
{
	public TableLightEmittingItem light1;
	public TableLightEmittingItem light2;
	public TableLightEmittingItem light3;
	public TableLightEmittingItem light4;
	
	public TableLightEmittingItem ballSaveLight;
	
	private bool isLane1Triggered;
	private bool isLane2Triggered;
	private bool isLane3Triggered;
	private bool isLane4Triggered;
	
	private float ballSaveOnLaunchTime=15;
	private float ballSaveOnLaunchTimeMax;
	
	private bool isActive;
	private EventForGame gameEvent=new EventForGame();
		
	// Use this for initialization
	private void Awake ()
	{
		// Wires up every LaneTrigger below this object, so the lanes need no inspector link.
		LaneTrigger[] triggerRefs=gameObject.GetComponentsInChildren<LaneTrigger>();
		
		int i;
		for(i=0;i<triggerRefs.Length;i+=1)
		{
			triggerRefs[i].laneTriggerController=this;
		}
		
	}
	
	// Use this for initialization
	private void Start ()
	{
		EventManager.gameEvent+=OnGameEvent;
		gameEvent.eventType=Constants.GameEvents.BALL_SAVE_ACCUIRED;
		enabled=false;
	}

	private void OnDestroy()
	{
		EventManager.gameEvent-=OnGameEvent;
	}
	
	// Update is called once per frame
	private void Update () {
		
		// Example: PLAY at Time.time 40 cancels the save once time passes 55.
		if(Time.time>ballSaveOnLaunchTimeMax)
		{
			enabled=false;
			SetBallSaveActivation(false);
		}
			
	}
	
	public void OnGameEvent(EventForGame eventFromGame)
	{
		if(eventFromGame.eventType==Constants.GameEvents.PLAY)
		{
			ballSaveOnLaunchTimeMax=Time.time+ballSaveOnLaunchTime;
			SetBallSaveActivation(true);
			enabled=true;
		}
			
		if(eventFromGame.eventType==Constants.GameEvents.BALL_LOST)
			Reset();
			
		if(eventFromGame.eventType==Constants.GameEvents.BALL_SAVE_USED)
			Reset();
	}
	
	private void Reset()
	{
		// Clears the lanes and lights without dispatching any event.
		isLane1Triggered=isLane2Triggered=isLane3Triggered=isLane4Triggered=false;
		light1.Highlight(false);
		light2.Highlight(false);
		light3.Highlight(false);
		light4.Highlight(false);
		ballSaveLight.Highlight(false);
		enabled=false;
	}

	public void Trigger (GameObject trigger) {
		// A lane that is already lit is ignored until reset, so repeated passes change nothing.
		if(trigger.CompareTag("LANE_TRIGGER_1") && !isLane1Triggered)
		{
			isLane1Triggered=true;
			light1.Highlight(true);
		}
		
		if(trigger.CompareTag("LANE_TRIGGER_2") && !isLane2Triggered)
		{
			isLane2Triggered=true;
			light2.Highlight(true);
		}
		
		if(trigger.CompareTag("LANE_TRIGGER_3") && !isLane3Triggered)
		{
			isLane3Triggered=true;
			light3.Highlight(true);
		}
		
		if(trigger.CompareTag("LANE_TRIGGER_4") && !isLane4Triggered)
		{
			isLane4Triggered=true;
			light4.Highlight(true);
		}
		
		
		// An active save blocks the award, so finishing the lanes during the launch window grants
		// nothing extra.
		if(isLane1Triggered && isLane2Triggered && isLane3Triggered && isLane4Triggered && !isActive)
		{	
			ApplicationFactory.DTO.ballSaveCount+=1;
			
			SetBallSaveActivation(true);			
		}
	}
	
	private void SetBallSaveActivation(bool makeActive)
	{
		isActive=makeActive;
		
		if(makeActive)
		{	
			ballSaveLight.BlinkHighLight(.3f);
			
			// The event object is shared, so its type is set on every call.
			gameEvent.eventType=Constants.GameEvents.BALL_SAVE_ACCUIRED;
			EventManager.dispatchGameEvent(gameEvent);			
		}
		else
		{	
			ballSaveLight.Highlight(false);
			
			gameEvent.eventType=Constants.GameEvents.BALL_SAVE_CANCELED;
			EventManager.dispatchGameEvent(gameEvent);			
		}
	}
	

}
