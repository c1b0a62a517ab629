/*
 * Runs the table's mission mode. A state machine over this controller starts in phase 1, receives
 * every game event, and gets a step each frame and on each trigger entry. It calls back into the
 * public methods here to report mission starts, part and full completions, timeouts and ends.
 * Those callbacks update the shared game data, drive the mission hole light and publish scoring
 * and DMD events through one reused event object.
 */
using UnityEngine;

public class MissionModesController : MonoBehaviour
{
    //TableLightEmittingItems
    public TableLightEmittingItem light1;
    public TableLightEmittingItem light2;
    public TableLightEmittingItem light3;
    public TableLightEmittingItem light4;
    public TableLightEmittingItem light5;
    public TableLightEmittingItem light6;
    public TableLightEmittingItem light7;
    public TableLightEmittingItem light8;
    public TableLightEmittingItem light9;
    public TableLightEmittingItem light10;
    public TableLightEmittingItem missionLight1;
    public TableLightEmittingItem missionLight2;
    public TableLightEmittingItem missionLight3;
    public TableLightEmittingItem missionLight4;
    public TableLightEmittingItem missionLight5;
    public TableLightEmittingItem missionLight6;
    public TableLightEmittingItem missionHoleLight;

    private SKStateMachine<MissionModesController> _machine;
    /// <summary>
    /// One event instance is reused for every dispatch, so fields set for one event, such as
    /// data_int_1 or the text lines, are still present on later events.
    /// </summary>
    private EventForGame gameEvent = new EventForGame();
    private ApplicationDataDTO DTO;
    private bool isMissionActive;

    public string missionPart1 = "PHASE 1 BONUS";
    public string missionPart2 = "PHASE 2 BONUS";
    public string missionPart3 = "PHASE 3 BONUS";

	/// <summary>
	/// Disables this component, so Update does not step the state machine until something enables
	/// it; OnTriggerEnter makes its own update call.
	/// </summary>
	void Start ()
    {
        DTO = ApplicationFactory.DTO;
        _machine = new SKStateMachine<MissionModesController>( this , new MissionModePhase1() );
        EventManager.gameEvent += OnGameEvent;
        enabled = false;
    }

	void OnDestroy()
	{
		EventManager.gameEvent -= OnGameEvent;
	}

    public void OnGameEvent(EventForGame eventFromGame)
    {
        // The machine is forced back to phase 1 before the event is forwarded, so phase 1 itself
        // receives NEW_GAME.
        if(eventFromGame.eventType == Constants.GameEvents.NEW_GAME)
        {
            _machine.changeState<MissionModePhase1>();
        }
        if(eventFromGame.eventType == Constants.GameEvents.BALL_READY)
        {
            missionHoleLight.BlinkHighLight(0.3f);
        }
        _machine.OnGameEvent(eventFromGame);
    }

    /// <summary>
    /// While no mission is active, each entering collider is announced as a mission-mode trigger
    /// carrying that collider's object.
    /// </summary>
    private void OnTriggerEnter( Collider collision )
    {
        if(!isMissionActive)
        {
            gameEvent.eventType = Constants.GameEvents.MISSION_MODE_TRIGGER;
            gameEvent.gameObjectReference = collision.gameObject;
            EventManager.dispatchGameEvent( gameEvent );
        }
        // Runs one state-machine step on every entry, whether or not a mission is active.
        _machine.update();
    }

    private void Update()
    {
        _machine.update();
    }

    /// <summary>
    /// Turns off only light1 to light10; the mission lights and the hole light keep their state.
    /// </summary>
    public void ResetLights()
    {
        light1.Highlight( false );
        light2.Highlight( false );
        light3.Highlight( false );
        light4.Highlight( false );
        light5.Highlight( false );
        light6.Highlight( false );
        light7.Highlight( false );
        light8.Highlight( false );
        light9.Highlight( false );
        light10.Highlight( false );
    }

    /// <summary>
    /// Accumulates the mission time, score and counters, then dispatches MISSION_COMPLETE with the
    /// index, followed by a BONUS line showing the score. When balls are below the maximum, for
    /// example 2 available of 3, it also sends the EXTRABALL IS LIT text and EXTRA_BALL_ACTIVATE.
    /// </summary>
    public void MissionCompleted(int missionIndex, float timerValue, int ScoreValue, bool isSpeedy)
    {
        DTO.missionTimeValue += timerValue;
        DTO.scoreCurrent += ScoreValue;
        DTO.multiMissionCount++;
        if(isSpeedy)
        {
            DTO.speedyMissionCount++;
        }
        gameEvent.eventType         = Constants.GameEvents.MISSION_COMPLETE;
        gameEvent.data_int_1        = missionIndex;
        EventManager.dispatchGameEvent( gameEvent );

        gameEvent.eventType         = Constants.GameEvents.DMD_TWOLINE_TEXT;
        gameEvent.data_string_1     = "BONUS";
        gameEvent.data_string_2     = string.Empty + ScoreValue;
        EventManager.dispatchGameEvent( gameEvent );

        //lit extra ball
        if(DTO.ballsAvailable < DTO.ballsAvailableMax)
        {
            gameEvent.eventType         = Constants.GameEvents.DMD_TWOLINE_TEXT;
            gameEvent.data_string_1     = "EXTRABALL IS";
            gameEvent.data_string_2     = "LIT";
            EventManager.dispatchGameEvent( gameEvent );

            gameEvent.eventType         = Constants.GameEvents.EXTRA_BALL_ACTIVATE;
            EventManager.dispatchGameEvent( gameEvent );

        }
    }

    public void MissionTimedOut()
    {
        gameEvent.eventType         = Constants.GameEvents.MISSION_TIMEOUT;
        EventManager.dispatchGameEvent( gameEvent );
    }
    public void MissionStarted()
    {
        // Blocks further mission-mode trigger events until MissionEnded runs, and awards a flat
        // 500000 for starting.
        isMissionActive = true;
        missionHoleLight.Highlight( false );
        DTO.scoreCurrent += 500000;
    }
    public void missionPartComplete(string part, int ScoreValue)
    {
        gameEvent.eventType         = Constants.GameEvents.DMD_TWOLINE_TEXT;
        gameEvent.data_string_1     = part;
        gameEvent.data_string_2     = string.Empty + ScoreValue;
        EventManager.dispatchGameEvent( gameEvent );
        
    }
    public void MissionEnded()
    {
        isMissionActive = false;
        missionHoleLight.BlinkHighLight( 0.3f );
    }
}
