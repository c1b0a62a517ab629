/*
 * Runs a wishing-well target as a state machine that starts in WishingWellPhase1 and receives
 * every game event. NEW_GAME forces phase 1 before forwarding.
 */
using UnityEngine;

public class WishingWellController : MonoBehaviour
{
	private SKStateMachine<WishingWellController> _machine;
	public GameObject collisionReference;
	private EventForGame gameEvent = new EventForGame();
	public TableLightEmittingItem lightPhase1;
	public TableLightEmittingItem lightPhase2;
	public TableLightEmittingItem lightPhase3;
	public AudioClip SFXWishingWell;
	
	// Use this for initialization
	void Start () {
		gameEvent.eventType = Constants.GameEvents.WISHINGWELL_TRIGGER;
		_machine = new SKStateMachine<WishingWellController>(this, new WishingWellPhase1());
		EventManager.gameEvent += OnGameEvent;
	}

	void OnDestroy() {
		EventManager.gameEvent -= OnGameEvent;
	}
	
	public void OnGameEvent( EventForGame eventFromGame ){
		if( eventFromGame.eventType == Constants.GameEvents.NEW_GAME ){
			_machine.changeState<WishingWellPhase1>();
		}
		
		_machine.OnGameEvent( eventFromGame );
	}
	
	void OnCollisionEnter(Collision collision) {
		AudioManager.PlayAudioOneShot(SFXWishingWell);
		// Stores the hitting object before dispatching, so handlers and states can read
		// collisionReference. The machine's update runs only on collision, since this class has no
		// Update.
		collisionReference = collision.gameObject;
		EventManager.dispatchGameEvent( gameEvent );
		_machine.update();
	}
}
