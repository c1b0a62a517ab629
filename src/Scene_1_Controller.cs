/*
 * Top-level scene controller that drives the game's flow through the shared EventManager. It
 * subscribes in Start but does its real setup only on ON_APPLICATION_READY. That setup registers
 * one local player named from the Kongregate API, readies the component manager, the menu manager
 * and the table lights, fades the intro plane, dispatches GAME_INTRO and starts looping background
 * music. During play, NEW_GAME resets scores and balls, and BALL_LOST runs the bonus tally.
 * SCORE_TALLY_ENDED then readies the next ball, or saves the high-score table once GAME_OVER has
 * cleared isGameRunning. Menu and orientation events pause and resume time and audio.
 */
using UnityEngine;
using Holoville.HOTween;

public class Scene_1_Controller : MonoBehaviour
{
	private EventForGame gameEvent = new EventForGame();
	
	public MELVIZOSprite fadePlane;
	private Color FadeOut = new Color(0,0,0,0);
	private Color FadeIn = new Color(0,0, 0,1);
	
	private TableLightController tableLightController;
	
	public MELVIZODisplay ballLaunchButton;
	public MELVIZODisplay StartButton;
	
	public MELVIZODisplay DMDMask;
	public MELVIZODisplay DMDBackground;
	
	private bool ballInPlay;
	private bool isGameRunning;
	private bool isMenuOpen;
	
	private ApplicationDataDTO DTO;
	private WWWUtility wwwutil;
	
	public MELVIZOComponentManager 	componentManager;
	public MenuManager			menuController;
	
	private AudioSourceExtended sfxChannel;
	public AudioClip SFXBackground;
	public AudioClip SFXMissionStart;
	public AudioClip SFXMissionComplete;
	private AudioSourceExtendedDTO AudioBackgroundDTO;
	private AudioSourceExtendedDTO AudioMissionStartDTO;
	private AudioSourceExtendedDTO AudioMissionCompleteDTO;
	
	private KongregateAPI kongregateAPI;
	
	void Start()
	{
		// OnApplicationReady must have run before events that use DTO, sfxChannel or kongregateAPI
		// arrive here.
		EventManager.gameEvent += 				OnGameEvent;
		
		componentManager =(MELVIZOComponentManager)FindObjectOfType(typeof(MELVIZOComponentManager));
		menuController = (MenuManager)FindObjectOfType( typeof(MenuManager) );
	}

	void OnDestroy()
	{
		EventManager.gameEvent -= 				OnGameEvent;
	}
	
	private void OnApplicationReady()
	{
		kongregateAPI =(KongregateAPI)FindObjectOfType(typeof(KongregateAPI));
		
		DTO = ApplicationFactory.DTO;
		// loadLocalGameData reads both DTO and kongregateAPI, so it must follow the two
		// assignments above.
		loadLocalGameData();
		
		componentManager.OnApplicationReady();
		menuController.OnApplicationReady();
		
		tableLightController = gameObject.GetComponent<TableLightController>();
		// Build collects the lights and subscribes them to game events, so it must run before
		// GAME_INTRO is dispatched below or the intro chase would not start.
		tableLightController.Build();
		
		// The shared material starts opaque black and is tweened to transparent over three
		// seconds, after which FadePlaneComplete deactivates the plane.
		fadePlane.rendererCache.sharedMaterial.color = FadeIn;
		HOTween.To( fadePlane.rendererCache.sharedMaterial, 3.0f, new TweenParms()
															.Prop("color",FadeOut)
															.OnComplete(FadePlaneComplete)
		);
		
		// dispatch for when all is set and start for me
		gameEvent.eventType = Constants.GameEvents.GAME_INTRO;
		EventManager.dispatchGameEvent( gameEvent );
		
		//Setup to play a game
		AudioBackgroundDTO = new AudioSourceExtendedDTO();
		AudioBackgroundDTO.mustLoop = true;
		AudioBackgroundDTO.clip = SFXBackground;
		AudioBackgroundDTO.fadeInTime = 2f;
		AudioBackgroundDTO.startDelayTime = 1;
		AudioBackgroundDTO.pitch = 1.16f;
		AudioBackgroundDTO.playOnAwake = true;
		AudioBackgroundDTO.onCompleteRequired = false;
		
		AudioMissionStartDTO = new AudioSourceExtendedDTO();
		AudioMissionStartDTO.clip = SFXMissionStart;
		// When a mission jingle completes, its callback plays the looping background again on the
		// same channel.
		AudioMissionStartDTO.onCompleteReceiver = RestartBackgroundAudio;
		
		AudioMissionCompleteDTO = new AudioSourceExtendedDTO();
		AudioMissionCompleteDTO.clip = SFXMissionComplete;
		AudioMissionCompleteDTO.onCompleteReceiver = RestartBackgroundAudio;
		
		sfxChannel = AudioManager.GetDedicatedAudioExtendedChannel();
		sfxChannel.Play( AudioBackgroundDTO );
		
		// This is zeroed after the first Play, so only the first start waits one second and later
		// restarts from RestartBackgroundAudio begin at once.
		AudioBackgroundDTO.startDelayTime = 0;
	}
	
	private void RestartBackgroundAudio( bool blank )
	{
		// The bool argument is not used.
		sfxChannel.Play( AudioBackgroundDTO );
	}
		
	// quick solution: just load the first one in the array
	private void loadLocalGameData()
	{
		// Creates one player from the Kongregate username and makes index 0 the current user, with
		// a total of one.
		PinballPlayerDTO pplayer = ScriptableObject.CreateInstance<PinballPlayerDTO>();
		
		pplayer.userName = kongregateAPI.username;
		
		DTO.users.Add(pplayer);
		
		DTO.lastUserIndex = 0; 
		DTO.totalUsers = 1;
	}
	
	/*============================
	 * GAME CONTROLLER SPECIFIC!!!! 
	 * ===========================
	 */ 
	
	// DTO interface to send back highScore
	public void ValidateScoreWrite()
	{
		// Uses the player chosen by lastUserIndex, which loadLocalGameData sets to 0; scores must
		// hold at least five entries.
		PinballPlayerDTO pPlayerDTO = DTO.users[DTO.lastUserIndex];
		
		pPlayerDTO.onlineSubmitPending = 0;
		
		// the score takes its place among the user's five best, best first
		int score = DTO.scoreCurrent;
		// Example: with 900,700,500,300,100 and a score of 600, slot 2 takes 600 and 500 carries
		// down, then 300 and 100 shift, giving 900,700,600,500,300. Each slot is written to
		// PlayerPrefs under a key built from the user index and the slot.
		for ( int i = 0; i < 5; i++ ){
			if ( score > pPlayerDTO.scores[i] ){
				int lower = pPlayerDTO.scores[i];
				pPlayerDTO.scores[i] = score;
				score = lower;
			}
			PlayerPrefs.SetInt( "n"+DTO.lastUserIndex+"hs"+i, pPlayerDTO.scores[i] );
		}
		PlayerPrefs.Save();
		
		// The statistic is the full current score, whatever its place in the table.
		kongregateAPI.SubmitStatistic("high_score", DTO.scoreCurrent);

		// call to cough up the gameover menu
		gameEvent.eventType = Constants.GameEvents.MENU_MINI_GAMEOVER_SHOW;
		EventManager.dispatchGameEvent( gameEvent );
	}
	
	public void OnGameEvent( EventForGame eventFromGame )
	{
		if ( eventFromGame.eventType == Constants.GameEvents.MISSION_MODE_TRIGGER ){
			sfxChannel.Play( AudioMissionStartDTO );
		}
		if ( eventFromGame.eventType == Constants.GameEvents.MISSION_COMPLETE ){
			sfxChannel.Play( AudioMissionCompleteDTO );
			
			// Missions below 6 each report their own statistic; for example data_int_1 = 3 submits
			// mission_3_complete. Mission 6 reports game_complete instead.
			if ( eventFromGame.data_int_1 < 6 ){
				kongregateAPI.SubmitStatistic("mission_"+eventFromGame.data_int_1+"_complete", 1);
			}
			
			if ( eventFromGame.data_int_1 == 6){
				kongregateAPI.SubmitStatistic("game_complete", 1);
			}
		}
		
		if ( eventFromGame.eventType == Constants.GameEvents.MULTI_BALL_STARTED ){
			kongregateAPI.SubmitStatistic("multiball_achieved", 1);
		}	
		
		if ( eventFromGame.eventType == Constants.GameEvents.COMBO_KING ){
			kongregateAPI.SubmitStatistic("combo_king", 1);
		}
		
		if ( eventFromGame.eventType == Constants.GameEvents.MULTIPLIER_MAXED ){
			kongregateAPI.SubmitStatistic("multiplier_maxed", 1);
		}
		
		if ( eventFromGame.eventType == Constants.GameEvents.DMD_JACKPOT ){
			kongregateAPI.SubmitStatistic("multiball_jackpot_achieved", 1);
		}
		
		if ( eventFromGame.eventType == Constants.GameEvents.SWASHBUCKLER ){
			kongregateAPI.SubmitStatistic("swashbuckler", 1);
		}
		
		
		if ( eventFromGame.eventType == Constants.GameEvents.ON_APPLICATION_READY ){
			OnApplicationReady();
		}
		if ( eventFromGame.eventType == Constants.GameEvents.NEW_GAME ){
			
			DMDMask.SetActivation(true, false);
			DMDBackground.SetActivation(true, false);
			isGameRunning = true;
			ResetScores( true );
				
			AudioListener.volume = 1;
			
			// RESET_TABLE is dispatched before BallReady, so the table lights are cleared before
			// BALL_READY restarts their chase.
			ApplicationFactory.DTO.ballsAvailable = 3;
			
			gameEvent.eventType = Constants.GameEvents.RESET_TABLE;
			EventManager.dispatchGameEvent( gameEvent );
			
			BallReady();
			
		}
		if ( eventFromGame.eventType == Constants.GameEvents.GAME_OVER ){
			// This only clears flags. The high-score write waits until the tally started by the
			// last BALL_LOST ends and SCORE_TALLY_ENDED arrives with isGameRunning false.
			isGameRunning = false;
			ballInPlay = false;
		}
		
		if ( eventFromGame.eventType == Constants.GameEvents.LAUNCH_BALL ){
			
			// PLAY makes the table lights leave their chase and show their normal highlights.
			gameEvent.eventType = Constants.GameEvents.PLAY;
			EventManager.dispatchGameEvent( gameEvent );
			
			ballInPlay = true;
			ballLaunchButton.SetActivation(false, false);
		}
		
		if ( eventFromGame.eventType == Constants.GameEvents.BALL_LOST ){
			TallyScores();
			
		}
		
		if ( eventFromGame.eventType == Constants.GameEvents.SCORE_TALLY_ENDED ){
			if ( isGameRunning ){
				BallReady();
			} else {
				ValidateScoreWrite();
			}
		}
		
		if ( eventFromGame.eventType == Constants.GameEvents.MENU_SHOW ){
			isMenuOpen = true;
			// Pausing applies only during a game; a timeScale of 0 freezes scaled time and physics
			// while the menu is open.
			if ( isGameRunning ){
				Time.timeScale = 0;
				AudioListener.volume = 0;
				ballLaunchButton.SetActivation(false, false);
			}
		}
		
		if ( eventFromGame.eventType == Constants.GameEvents.MENU_HIDE ){
			isMenuOpen = false;
			
			// With a ball in play, resuming is left to the countdown, whose
			// COUNT_DOWN_TO_PLAY_COMPLETE restores time and volume. Otherwise both are restored at
			// once, and the launch button returns if a game is running.
			if ( ballInPlay ){
				gameEvent.eventType = Constants.GameEvents.COUNT_DOWN_TO_PLAY_START;
				EventManager.dispatchGameEvent( gameEvent );
				
			} else {
				Time.timeScale = 1;
				AudioListener.volume = 1;
				
				if ( isGameRunning ){
					ballLaunchButton.SetActivation(true, false);
				}
			}
		}
		
		if ( eventFromGame.eventType == Constants.GameEvents.ORIENTATION_CHANGE ){
			// Only a running game with a ball in play and no menu open is frozen and given a
			// countdown.
			if ( isGameRunning && !isMenuOpen && ballInPlay){
				Time.timeScale = 0;
				gameEvent.eventType = Constants.GameEvents.COUNT_DOWN_TO_PLAY_START;
				EventManager.dispatchGameEvent( gameEvent );
			}
		}
		
		if ( eventFromGame.eventType == Constants.GameEvents.COUNT_DOWN_TO_PLAY_COMPLETE ){
			
			Time.timeScale = 1;
			AudioListener.volume = 1;
		}
	}
	
	
	public void BallReady()
	{
		Time.timeScale = 1;
		ballInPlay = false;
		
		// BALL_READY also makes the first combo phase relight its lamp and restarts the table's
		// chase lights.
		gameEvent.eventType = Constants.GameEvents.BALL_LAUNCH_PREPARE;
		EventManager.dispatchGameEvent( gameEvent );
		
		gameEvent.eventType = Constants.GameEvents.BALL_READY;
		EventManager.dispatchGameEvent( gameEvent );
		
		ballLaunchButton.SetActivation(true, false);
	}
	
	public void ResetScores( bool totalReset )
	{
		// A partial reset keeps the score but clears the per-ball counters; TallyScores uses it
		// after adding the bonuses.
		if ( totalReset ){
			DTO.scoreCurrent = 0;
		}
		DTO.speedyMissionCount = 0;
		DTO.multiMissionCount = 0;
		DTO.missionTimeValue = 0;
		DTO.extraBallCount = 0;
		DTO.ballSaveCount = 0;
	}
	
	public void TallyScores()
	{
		gameEvent.eventType = Constants.GameEvents.SCORE_TALLY_STARTED;
		EventManager.dispatchGameEvent( gameEvent );
		
		// if you got any here it will animate as into a DMD screen. Then flip back to SCORE WHEN done.
		
		gameEvent.eventType = Constants.GameEvents.DMD_TWOLINE_TEXT;
		if ( DTO.speedyMissionCount > 0 ){
			gameEvent.data_string_1 = "Speedy Mission Bonus";
			DTO.scoreCurrent += (DTO.speedyMissionCount * DTO.speedyMissionBonus) ;
			gameEvent.data_string_2 = ""+(DTO.speedyMissionCount * DTO.speedyMissionBonus);
			EventManager.dispatchGameEvent( gameEvent );
		}
		
		DTO.multiMissionCount--; // 1 missions is just part of base game , 2 ++ is a multi
		// Example: a multiMissionCount of 3 becomes 2, adding 2 × multiMissionBonus, while a count
		// of 0 or 1 adds nothing.
		if ( DTO.multiMissionCount > 0 ){
			gameEvent.data_string_1 = "MULTI MISSION BONUS";
			DTO.scoreCurrent += (DTO.multiMissionCount * DTO.multiMissionBonus);
			gameEvent.data_string_2 = ""+(DTO.multiMissionCount * DTO.multiMissionBonus);
			EventManager.dispatchGameEvent( gameEvent );
		}
		
		if ( DTO.missionTimeValue > 0 ){
			gameEvent.data_string_1 = "MISSION TIME BONUS";
			// Example: a missionTimeValue of 12.5 times a missionTimeBonus of 100 floors to 1250.
			int missionReturnValue = Mathf.FloorToInt( DTO.missionTimeValue * DTO.missionTimeBonus );
			
			DTO.scoreCurrent += missionReturnValue;
			gameEvent.data_string_2 = ""+missionReturnValue;
			
			EventManager.dispatchGameEvent( gameEvent );
		}
		
		if ( DTO.extraBallCount > 0 ){
			gameEvent.data_string_1 = "EXTRA BALL BONUS";
			DTO.scoreCurrent += ( DTO.extraBallCount * DTO.extraBallBonus );
			gameEvent.data_string_2 = ""+(DTO.extraBallCount * DTO.extraBallBonus) ;
			
			EventManager.dispatchGameEvent( gameEvent );
		}
		
		if ( DTO.ballSaveCount > 0 ){
			gameEvent.data_string_1 = "BALL SAVE BONUS";
			
			DTO.scoreCurrent += ( DTO.ballSaveCount * DTO.ballSaveBonus );
			gameEvent.data_string_2 = ""+(DTO.ballSaveCount * DTO.ballSaveBonus);
			
			EventManager.dispatchGameEvent( gameEvent );
		}
		
		// The total is sent last, after every bonus has been added to scoreCurrent.
		gameEvent.data_string_1 = "TOTAL SCORE";
		gameEvent.data_string_2 = ""+ApplicationFactory.DTO.PadZeroIntToString( DTO.scoreCurrent );
		 
		EventManager.dispatchGameEvent( gameEvent );

		// Counters are cleared only after the tally, so the next ball counts from zero.
		ResetScores( false );
	}
	
	public void FadePlaneComplete()
	{
		// Deactivates the fade plane once its tween has finished.
		fadePlane.gameObject.active = false;
	}
	
	public void Purge()
	{}
	
	
}
