/*
 * Reports the start and end of each collision with the habitrail as HABITRAIL_COLLISION, passing
 * the colliding object and setting data_bool_1 to true on enter and false on exit.
 */
using UnityEngine;

public class HabiTrailController : MonoBehaviour
{
	public HabiTrailController()
	{}
	
	/// <summary>
	/// One instance is reused, so its fields hold only the latest contact.
	/// </summary>
	private EventForGame gameEvent=new EventForGame();
	
	// Use this for initialization
	private void Awake ()
	{
		gameEvent.eventType=Constants.GameEvents.HABITRAIL_COLLISION;
	}
	
	private void OnCollisionEnter (Collision collision) {
		gameEvent.gameObjectReference=collision.gameObject;
		gameEvent.data_bool_1=true;
		
		EventManager.dispatchGameEvent(gameEvent);
	}
	
	private void OnCollisionExit (Collision collision) {
		gameEvent.gameObjectReference=collision.gameObject;
		gameEvent.data_bool_1=false;
		
		EventManager.dispatchGameEvent(gameEvent);
	}

}
