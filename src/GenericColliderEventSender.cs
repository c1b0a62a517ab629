/*
 * Dispatches one configured game event, and plays a sound if one is assigned, on every collision.
 */
using UnityEngine;

public class GenericColliderEventSender : MonoBehaviour
{
		private bool hasAudio=false;
		private EventForGame gameEvent = new EventForGame();
		public AudioClip sfx;
		public Constants.GameEvents eventType;
	
	// Use this for initialization
		private void Awake ()
		{
			// The field is read once here, so later changes to eventType are not sent.
			gameEvent.eventType = eventType;	
	
			if(sfx)
				hasAudio=true;			
		}
	
		private void OnCollisionEnter (Collision collision)
		{
			EventManager.dispatchGameEvent(gameEvent);
			
			if(hasAudio)
				AudioManager.PlayAudioOneShot(sfx);
		}
	
	
}
