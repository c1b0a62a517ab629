/*
 * Manages a fixed pool of three pinball balls: the scene's activeBall plus two clones made in
 * Start. Each ball has its own tag, so any event that carries a GameObject can be mapped back to
 * its ball with CompareTag. Game events drive nudges, launches, resets and mission-hole handling,
 * and every event is then passed on to a state machine that starts in SingleBallState. LaunchABall
 * raises ballInPlayCount and DeactivateBall lowers it, while Reset sets it back to zero.
 */
using UnityEngine;

public class BallManager : MonoBehaviour
{
	public PinBallBall activeBall;
	/// <summary>
	/// Index 0 holds activeBall itself and indices 1 and 2 hold its clones; every loop below walks
	/// all three slots.
	/// </summary>
	private PinBallBall[] ballCollection = new PinBallBall[3];
	private SKStateMachine<BallManager> _machine;
	public int ballInPlayCountMax = 3;
	public int ballInPlayCount;
	public BallLauncher launcher1;
	public BallLauncher launcher2;
	private bool useBallLaunch1 = true;
	public AudioClip multiball;
	public AudioClip ballLock;
	public bool ballSavePending;
	private Vector3 missionHoleBallRestPosition;
	public Transform missionHoleBallRest;
	public TableLightEmittingItem jackpotLight;
	
	// Use this for initialization
	void Start () {
		missionHoleBallRestPosition = missionHoleBallRest.position;
		// Slot 0 keeps activeBall's own tag, and the clones are tagged BALL2 and BALL3. The
		// tag-based lookups below only work while all three tags differ.
		ballCollection[0]=activeBall;
		ballCollection[0].Initialize();
		
		ballCollection[1] = Instantiate( activeBall ) as PinBallBall;
		ballCollection[1].Initialize();
		ballCollection[1].gameObject.tag = "BALL2";
		
		ballCollection[2] = Instantiate( activeBall ) as PinBallBall;
		ballCollection[2].Initialize();
		ballCollection[2].gameObject.tag = "BALL3";
		
		_machine = new SKStateMachine<BallManager>(this, new SingleBallState());
		EventManager.gameEvent += OnGameEvent;
		
		// Disabling the component stops Update, and so the state machine's update, until something
		// re-enables it. Events still arrive through the subscription above.
		enabled = false;
	}

	void OnDestroy() {
		EventManager.gameEvent -= OnGameEvent;
	}
	
	public void Update () {
		_machine.update();
	}
	
	public void Reset(){
		foreach(PinBallBall ball in ballCollection){
			ball.SetBallActivation(false);
		}
		ballInPlayCount = 0;
	}
	
	public void OnGameEvent( EventForGame eventFromGame ){
		if( eventFromGame.eventType == Constants.GameEvents.NUGE_TABLE_LEFT ){
			NudgeHorizontal(-1);
		}else if( eventFromGame.eventType == Constants.GameEvents.NUGE_TABLE_RIGHT ){
			NudgeHorizontal(1);
		}else if( eventFromGame.eventType == Constants.GameEvents.NUGE_TABLE_UP ){
			NudgeVertical(1f);
		}else if( eventFromGame.eventType == Constants.GameEvents.LAUNCH_BALL ){
			LaunchABall();
		}else if( eventFromGame.eventType == Constants.GameEvents.NEW_GAME ){
			Reset();
		}else if( eventFromGame.eventType == Constants.GameEvents.GAME_OVER ){
			Reset();
		}else if( eventFromGame.eventType == Constants.GameEvents.HABITRAIL_COLLISION ){
			HabiTrailCollision(eventFromGame.gameObjectReference, eventFromGame.data_bool_1);
		}else if( eventFromGame.eventType == Constants.GameEvents.MISSION_MODE_TRIGGER ){
			// The matched ball is paused for 1.2 seconds and placed at the rest position captured
			// in Start.
			PinBallBall pinBall = GetBallViaTag(eventFromGame.gameObjectReference);
			pinBall.PauseBall(1.2f);
			pinBall.SetPositionOutsidePhysics(missionHoleBallRestPosition);
		}
		
		// Runs after the local handling, so the state machine sees every event, including those
		// already handled above.
		_machine.OnGameEvent( eventFromGame );
	}
	
	public void MultiBallStarted(){
		jackpotLight.Highlight(true);
		AudioManager.PlayAudioOneShot(multiball);
	}
	
	public void MultiBallEnded(){
		jackpotLight.Highlight(false);
	}
	
	public void PlayBallLockAudio(){
		AudioManager.PlayAudioOneShot(ballLock);
	}
	
	public void NudgeHorizontal(float polarity){
		for(int i=0; i<ballCollection.Length; i++){
			PinBallBall pinBall = ballCollection[i];
			// Only enabled balls, which are the ones in play, are nudged.
			if( pinBall.enabled ){
				pinBall.NudgeHorizontal(polarity);
			}
		}
	}
	
	public void NudgeVertical(float polarity){
		for(int i=0; i<ballCollection.Length; i++){
			PinBallBall pinBall = ballCollection[i];
			if( pinBall.enabled ){
				pinBall.NudgeVertical(polarity);
			}
		}
	}
	
	public void LaunchABall(){
		
		// Takes the first disabled ball in slot order. If all three are enabled, nothing launches
		// and the count stays the same. Launchers alternate: the first launch uses launcher1, the
		// second launcher2, the third launcher1 again.
		for(int i=0; i<ballCollection.Length; i++){
			PinBallBall pinBall = ballCollection[i];
			if( !pinBall.enabled ){
				ballInPlayCount ++;
				if(useBallLaunch1){
					pinBall.LaunchBall(launcher1);
					launcher1.PlayEffects();
				}else{
					pinBall.LaunchBall(launcher2);
					launcher2.PlayEffects();
				}
				
				useBallLaunch1 = !useBallLaunch1;
				break;
			}
		}
	}
	
	public void HabiTrailCollision(GameObject ballReference, bool EnterExit){
		for(int i=0; i<ballCollection.Length; i++){
			
			if( ballReference.CompareTag( ballCollection[i].gameObject.tag ) ){
				ballCollection[i].HabiTrailCollision(EnterExit);
			}
		}
	}
	
	public void DeactivateBall(GameObject ballReference){
		for(int i=0; i<ballCollection.Length; i++){
			if( ballReference.CompareTag( ballCollection[i].gameObject.tag ) ){
				ballCollection[i].SetBallActivation(false);
				// The count drops only when a tag matches, and the break stops after the first
				// matching ball.
				ballInPlayCount --;
				break;
			}
		}
	}
	
	/// <summary>
	/// Returns the first enabled ball in slot order, or null when none is in play.
	/// </summary>
	public GameObject GetActiveBall(){
		for(int i=0; i<ballCollection.Length; i++){
			if(ballCollection[i].enabled == true ){
				return ballCollection[i].gameObject;
			}
		}
		return null;
	}
	
	public PinBallBall GetBallViaTag(GameObject ballReference){
		for(int i=0; i<ballCollection.Length; i++){
			if( ballReference.CompareTag( ballCollection[i].gameObject.tag ) ){
				return ballCollection[i];
			}
		}
		return null;
	}
}
