/*
 * Dispatches TENT_ORBIT whenever a collider enters this trigger, then stops the entering rigidbody
 * by zeroing its velocity.
 */
using UnityEngine;

public class TentOrbitTrigger : MonoBehaviour
{
	private EventForGame gameEvent = new EventForGame();
	
	// Use this for initialization
	void Start () {
		gameEvent.eventType = Constants.GameEvents.TENT_ORBIT;
	}
	
	private void OnTriggerEnter(Collider collider)
	{
		EventManager.dispatchGameEvent( gameEvent );
		collider.rigidbody.velocity = Vector3.zero;
	}
}
