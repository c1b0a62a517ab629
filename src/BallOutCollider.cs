/*
 * Dispatches a BALL_OUT event carrying whatever object collides with this one, reusing a single
 * event object.
 */
using UnityEngine;

public class BallOutCollider : MonoBehaviour
{
	private EventForGame gameEvent = new EventForGame();
	
	private void Awake()
	{
		gameEvent.eventType = Constants.GameEvents.BALL_OUT;	
	}
	
	private void OnCollisionEnter(Collision collision)
	{
		gameEvent.gameObjectReference = collision.gameObject;
	
		EventManager.dispatchGameEvent(gameEvent);
	}

}
