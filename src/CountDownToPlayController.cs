/*
 * Shows a shrinking numeric countdown and dispatches COUNT_DOWN_TO_PLAY_COMPLETE when it reaches
 * zero. COUNT_DOWN_TO_PLAY_START resets the count and calls RunCounter. The completion of
 * RunCounter's tween calls RunCounterComplete, which either shows the next number and loops or
 * ends the countdown. MENU_SHOW kills the tweens and hides the text.
 */
using UnityEngine;
using Holoville.HOTween;

public class CountDownToPlayController : MonoBehaviour
{
	private MELVIZOText textItem;
	private Transform textItemTransformCache;
	public float timeInterval=1;
	public int startIncrement=3;
	
	private int currentIncrement;
	private Vector3 defaultScale=new Vector3(1,1,1);
	public float newIncrementTimeStart;
	private EventForGame gameEvent=new EventForGame();
	
	private void Awake()
	{
	
	}
	
	// Use this for initialization
	void Start ()
	{
		EventManager.gameEvent+=OnGameEvent;
		gameEvent.eventType=Constants.GameEvents.COUNT_DOWN_TO_PLAY_COMPLETE;
		
		textItem=gameObject.GetComponentInChildren<MELVIZOText>();
		textItemTransformCache=textItem.transform;
		
		// Hidden until a countdown starts.
		textItem.gameObject.active=false;
	}

	void OnDestroy()
	{
		EventManager.gameEvent-=OnGameEvent;
	}
	
	public void OnGameEvent(EventForGame gameEvent)
	{
		if(gameEvent.eventType==Constants.GameEvents.COUNT_DOWN_TO_PLAY_START)
		{
			newIncrementTimeStart=Time.time+timeInterval;
			currentIncrement=startIncrement;
			textItem.SetText(currentIncrement+"");
			textItem.gameObject.active=true;
			
			
			RunCounter();
		}
		
		if(gameEvent.eventType==Constants.GameEvents.MENU_SHOW)
		{
			HOTween.Kill(this);
			textItem.gameObject.active=false;	
		}


	}
	
	private void RunCounter()
	{
		// Restores full size before each number shrinks to nothing.
		textItemTransformCache.localScale=defaultScale;
		
		HOTween.To(textItemTransformCache,(timeInterval),new TweenParms().Prop("localScale",Vector3.zero).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseOutCubic));
		// This tween on the controller itself works as a timer: it completes after timeInterval
		// seconds of unscaled time and advances the count, and HOTween.Kill(this) on MENU_SHOW
		// stops it.
		HOTween.To(this,(timeInterval),new TweenParms().Prop("newIncrementTimeStart",timeInterval).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(RunCounterComplete));
	}
	
	private void RunCounterComplete()
	{
		currentIncrement-=1;

		// Example: startIncrement 3 shows 3, 2 and 1 over three intervals; the third completion
		// reaches 0 and fires the event.
		if(currentIncrement<=0)
		{
			textItem.gameObject.active=false;
			EventManager.dispatchGameEvent(gameEvent);
		}
		else
		{
			textItem.SetText(currentIncrement+"");
			RunCounter();
		}
	}
}
