using UnityEngine;

public class TavernDoorCollider : MonoBehaviour
{
	public AudioClip sfx;
	private EventForGame gameEvent = new EventForGame();
	
	// Use this for initialization
	void Awake () {
		gameEvent.eventType = Constants.GameEvents.TAVERN_DOOR;
	}
	
	void OnCollisionEnter(Collision collision) {
		// let the GamePlayState know about the interaction.
		EventManager.dispatchGameEvent(gameEvent);
		AudioManager.PlayAudioOneShot(sfx);
	}
}
