/*
 * Detects combos through an SKStateMachine that receives every game event. When the machine calls
 * ComboAchieved, the combo sound plays, points are added to the shared score and a
 * DMD_TWOLINE_TEXT event shows them.
 */
using UnityEngine;

public class ComboController : MonoBehaviour
{
	public TableLightEmittingItem light1;
	public TableLightEmittingItem light2;
	public TableLightEmittingItem light3;
	public TableLightEmittingItem light4;
	
	private SKStateMachine<ComboController> _machine;
	private ApplicationDataDTO DTO;
	
	public AudioClip comboAudio;
	private AudioSource sfxChannel;
	
	/// <summary>
	/// One event object is reused for every combo; only its second text line changes.
	/// </summary>
	private EventForGame DMDEvent=new EventForGame();
	
	private void Awake()
	{
		DMDEvent.data_string_1="COMBO";
		DMDEvent.eventType=Constants.GameEvents.DMD_TWOLINE_TEXT;
	}

	private void Start ()
	{
		DTO=ApplicationFactory.DTO;
		_machine = new SKStateMachine<ComboController>( this, new ComboPhase1() );
		EventManager.gameEvent +=OnGameEvent;
		
		sfxChannel=AudioManager.GetDedicatedAudioChannel();
		sfxChannel.clip=comboAudio;
	}

	private void OnDestroy()
	{
		EventManager.gameEvent -=OnGameEvent;
	}

	public void OnGameEvent(EventForGame eventFromGame)
	{
		if(eventFromGame.eventType==Constants.GameEvents.BALL_READY)
			_machine.changeState<ComboPhase1>();			
		
		_machine.OnGameEvent(eventFromGame);
	}
	
	public void ComboAchieved(int scoringValue)
	{
		sfxChannel.Play();
		// Example: scoringValue 500 with multiplierCurrent 3 adds 1500 and shows "1500" under
		// COMBO.
		DTO.scoreCurrent+=scoringValue*DTO.multiplierCurrent;
		DMDEvent.data_string_2=""+scoringValue * DTO.multiplierCurrent;
		EventManager.dispatchGameEvent(DMDEvent);
	}

}
