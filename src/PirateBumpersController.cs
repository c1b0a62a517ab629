/*
 * Scores the pirate bumpers. A state machine over this controller starts in phase 1, receives game
 * events and per-frame steps, and calls back here to play sword audio and award points. Each award
 * multiplies the bumper value by the current multiplier and reports it on the DMD, with a running
 * count toward a SWASHBUCKLER bonus.
 */
using UnityEngine;

public class PirateBumpersController : MonoBehaviour
{
    public Pirate1Controller pirate1;
    public Pirate2Controller pirate2;
    private SKStateMachine<PirateBumpersController> _machine;
    private ApplicationDataDTO DTO;

    public int hitCount;
    public int currentScoringValue;
    public int bumpCountMax = 100;
    public AudioClip swordFightAudio;
    public AudioClip voiceOnGaurdAudio;
    public int bumpCount;
    private AudioSource sfxChannel;
    private EventForGame DMDEvent = new EventForGame();

    private void Awake()
    {
    }

    private void Start()
    {
        DTO = ApplicationFactory.DTO;
         _machine = new SKStateMachine<PirateBumpersController>(this, new PirateBumperPhase1());
		EventManager.gameEvent += OnGameEvent;
        sfxChannel = AudioManager.GetDedicatedAudioChannel();
        sfxChannel.clip = swordFightAudio;

        enabled = false;
    }

    private void OnDestroy()
    {
        EventManager.gameEvent -= OnGameEvent;
    }

	public void OnGameEvent(EventForGame eventFromGame)
	{
		if (eventFromGame.eventType == Constants.GameEvents.NEW_GAME)
		{
            // Clears the count before the state machine sees NEW_GAME.
            bumpCount = 0;
		}
        _machine.OnGameEvent(eventFromGame);
    }

    public void Update()
    {
        _machine.update();
    }
    
    public void PlaySwordFightAudio()
    {
        sfxChannel.Play();
    }

    public void PlayOnGaurdAudio()
    {
        AudioManager.PlayAudioOneShot(voiceOnGaurdAudio);
    }

    public void sendUpdateScoreEvent()
    {
        // With a value of 1000 and a multiplier of 4, this adds 4000.
        DTO.scoreCurrent += (currentScoringValue * DTO.multiplierCurrent);
        bumpCount ++;

        // The test is strictly greater, so with the default maximum of 100 the 101st bump since
        // the last reset fires SWASHBUCKLER and restarts the count at 0. That event carries
        // whatever text was set on the previous call.
        if(bumpCount > bumpCountMax)
        {
            DMDEvent.eventType          = Constants.GameEvents.SWASHBUCKLER;
		    EventManager.dispatchGameEvent(DMDEvent);

            DMDEvent.data_string_1 = "SWASHBUCKLER BONUS";
            DMDEvent.data_string_2 = string.Empty + 5000000;
            DMDEvent.data_string_3 = bumpCountMax + " of " + bumpCountMax;
            bumpCount = 0;
        }
        else
        {
            DMDEvent.data_string_1 = "PIRATE BUMPER BONUS";
            DMDEvent.data_string_2 = string.Empty + (currentScoringValue * DTO.multiplierCurrent);
            DMDEvent.data_string_3 = bumpCount + " of " + bumpCountMax;
        }

        DMDEvent.eventType          = Constants.GameEvents.DMD_TWOLINE_TEXT;
        EventManager.dispatchGameEvent(DMDEvent);
    }
}
