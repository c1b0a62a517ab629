/*
 * Handles a scoring target. Each collision plays a sound and particles, dispatches
 * TREASURE_CHEST_1, then adds score and posts a display event. While multiball runs, it awards a
 * flat jackpot with delayed audio. Otherwise it awards the base value times the current
 * multiplier. Game events keep gameState up to date.
 */
using UnityEngine;

public class TreasureChestController : MonoBehaviour
{
	public AudioClip sfx;
	public AudioClip sfxJackpot;
	private ParticleSystem emitter;
	private EventForGame gameEvent = new EventForGame();
	private ApplicationDataDTO DTO;
	public int currentScoringValue = 20000;
	public int jackpotScoringValue = 1000000;
	/// <summary>
	/// Holds the last of the four mode events seen, or the enum's default before any arrives.
	/// </summary>
	private Constants.GameEvents gameState;
	public TableLightEmittingItem light1;
	private AudioSourceExtendedDTO jackpotAudioDTO;
	
	// Use this for initialization
	void Awake () {
		emitter = gameObject.GetComponent<ParticleSystem>();
		gameEvent.data_string_1 = "TREASURE CHEST BONUS";
		gameEvent.eventType = Constants.GameEvents.DMD_TWOLINE_TEXT;
	}
	
	// Use this for initialization
	void Start () {
		DTO = ApplicationFactory.DTO;
		EventManager.gameEvent += OnGameEvent;
		
		jackpotAudioDTO = new AudioSourceExtendedDTO();
		jackpotAudioDTO.clip = sfxJackpot;
		// The jackpot sound starts 0.8 seconds after it is requested.
		jackpotAudioDTO.startDelayTime = 0.8f;
	}

	void OnDestroy() {
		EventManager.gameEvent -= OnGameEvent;
	}
	
	public void OnGameEvent( EventForGame eventFromGame ){
		if( eventFromGame.eventType == Constants.GameEvents.MULTI_BALL_STARTED ){
			light1.BlinkHighLight(0.3f);
			gameState = eventFromGame.eventType;
		}
		
		if( eventFromGame.eventType == Constants.GameEvents.MULTI_BALL_ENDED ){
			light1.Highlight(false);
			gameState = eventFromGame.eventType;
		}
		
		if( eventFromGame.eventType == Constants.GameEvents.SINGLE_BALL ){
			gameState = eventFromGame.eventType;
		}
		if( eventFromGame.eventType == Constants.GameEvents.BALL_READY ){
			gameState = eventFromGame.eventType;
		}
	}
	
	void OnCollisionEnter() {
		AudioManager.PlayAudioOneShot(sfx);
		emitter.Play();
		
		// One event object is sent twice. It goes first as TREASURE_CHEST_1, then is retyped for
		// the display, and the heading set in Awake stays.
		gameEvent.eventType = Constants.GameEvents.TREASURE_CHEST_1;
		EventManager.dispatchGameEvent(gameEvent);
		
		// The jackpot applies only while MULTI_BALL_STARTED is the last mode seen. Once
		// MULTI_BALL_ENDED, SINGLE_BALL or BALL_READY arrives, normal scoring resumes.
		if( gameState == Constants.GameEvents.MULTI_BALL_STARTED ){
			gameEvent.eventType = Constants.GameEvents.DMD_JACKPOT;
			DTO.scoreCurrent += jackpotScoringValue;
			AudioManager.PlayAudio(jackpotAudioDTO);
		}else{
			gameEvent.eventType = Constants.GameEvents.DMD_TWOLINE_TEXT;
			// The multiplier scales both the score and the text. Example: 20000 × 3 adds 60000 and
			// displays "60000".
			DTO.scoreCurrent += currentScoringValue * DTO.multiplierCurrent;
			gameEvent.data_string_2 = "" + currentScoringValue * DTO.multiplierCurrent;
		}
		EventManager.dispatchGameEvent(gameEvent);
	}
}
