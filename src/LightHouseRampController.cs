/*
 * Dispatches LIGHTHOUSE_TRIGGER whenever any collider enters this object's trigger.
 */
using UnityEngine;

public class LightHouseRampController : MonoBehaviour
{
	EventForGame gameEvent=new EventForGame();
	
	private void OnTriggerEnter()
	{
		gameEvent.eventType=Constants.GameEvents.LIGHTHOUSE_TRIGGER;
		EventManager.dispatchGameEvent(gameEvent);
	}
}
