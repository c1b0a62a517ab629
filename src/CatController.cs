/*
 * Turns the cat's head each frame to face the camera during the intro and the active ball during
 * play, and eases it back toward the camera when the ball goes out.
 */
using UnityEngine;
using Holoville.HOTween;

public class CatController : MonoBehaviour
{	
	public Transform head;
	public Transform lookAtTransform;
	
	private void Awake()
	{
		EventManager.gameEvent+=OnGameEvent;	
	}

	private void OnDestroy()
	{
		EventManager.gameEvent-=OnGameEvent;
	}
	
	public void OnGameEvent(EventForGame gameEvent){
		
		if(gameEvent.eventType==Constants.GameEvents.GAME_INTRO)
		{
			HOTween.Kill(head);
			lookAtTransform=Camera.main.transform;
			enabled=true;
		}
		
		if(gameEvent.eventType==Constants.GameEvents.BALL_OUT)
		{
			enabled=false;
			//quaternion animate to rest	
			Quaternion sourceQ=head.rotation;
		   	head.LookAt(Camera.main.transform);
				Quaternion targetQ=head.rotation;
			head.rotation=sourceQ;
			HOTween.To (head,.5f,new TweenParms().Prop("rotation",targetQ));
		}
		
		if(gameEvent.eventType==Constants.GameEvents.ACTIVE_BALL)
		{
			// Stops any return tween so it doesn't fight the LookAt in Update.
			HOTween.Kill(head);
			lookAtTransform=gameEvent.gameObjectReference.transform;
			enabled=true;
		}		

		
	}
	
	
	private void Update(){
		head.LookAt(lookAtTransform);
	}
}
