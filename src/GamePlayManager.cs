/*
 * Turns raw input into game actions. Touches are routed per finger to one of five
 * PlayFieldInputTarget components created in Awake, and keys drive the flippers, launch and nudge
 * events directly. Two flags gate this input, and game events such as PLAY, MENU_SHOW, BALL_READY,
 * LAUNCH_BALL, BALL_LOST and GAME_OVER set or clear them. Each nudge event also counts as a tilt:
 * warnings decay in Update, and going past tiltCountMax locks the controls and dispatches
 * TABLE_TILT. Update also detects screen size changes and announces them one frame later as
 * ORIENTATION_CHANGE, which refreshes each touch target's half-width.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GamePlayManager : MonoBehaviour
{
	private EventForGame gameEvent = new EventForGame();
	/// <summary>
	/// TableTilt runs while a nudge dispatched through gameEvent is still being delivered. Its
	/// messages therefore use this second object, which leaves that event's fields unchanged for
	/// later listeners.
	/// </summary>
	private EventForGame gameEvent2 = new EventForGame();
	public FlipperCapsule flipperLeftBottom;
	public FlipperCapsule flipperRightBottom;
	public FlipperCapsule flipperLeftTop;
	public FlipperCapsule flipperRightMiddle;
	
	private Dictionary <int, MELVIZOInputInterpreterBase> touchItems=new Dictionary <int, MELVIZOInputInterpreterBase> ();
	private Dictionary <int, MELVIZOInputInterpreterBase> touchItemTargetCache=new Dictionary <int, MELVIZOInputInterpreterBase> ();
	
	/// <summary>
	/// Length of one tilt warning window, in seconds.
	/// </summary>
	private float tiltTime = 15;
	private bool calculateTiltTime;
	private float tiltTimeMax;
	private int tiltCountMax = 2;
	private int tiltCount;
	
	private int screenWidth;
	private int screenHeight;
	
	private bool isPlayfieldControlsEnabled;
	private bool isLaunchCapable;
	
	
	void Awake(){
		
		// Prefilling touchItems with null for ids 0 to 4 makes those keys exist before any touch
		// arrives.
		for (int i = 0; i<5; i++) {
			PlayFieldInputTarget playfieldInput = gameObject.AddComponent<PlayFieldInputTarget>();
			playfieldInput.flipperLeftBottom = flipperLeftBottom;
			playfieldInput.flipperRightBottom = flipperRightBottom;
			playfieldInput.flipperLeftTop = flipperLeftTop;
			playfieldInput.flipperRightMiddle = flipperRightMiddle;
			touchItemTargetCache.Add(i, playfieldInput );
			touchItems.Add(i, null);
		}
	}
	
	// Use this for initialization
	void Start () {
		EventManager.gameEvent += OnGameEvent;
		InputManager.inputController.peripheralInputEvent += OnPeripheralInputEvent;
		InputManager.inputController.screenInputEvent += OnScreenInputEvent;
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}

	void OnDestroy() {
		EventManager.gameEvent -= OnGameEvent;
		InputManager.inputController.peripheralInputEvent -= OnPeripheralInputEvent;
		InputManager.inputController.screenInputEvent -= OnScreenInputEvent;
	}
	
	// Update is called once per frame
	void Update () {
		if( screenWidth != Screen.width || screenHeight != Screen.height){
			screenWidth = Screen.width;
			screenHeight = Screen.height;
			// The coroutine defers the ORIENTATION_CHANGE dispatch to the next frame.
			StartCoroutine(DelayToChangeOrientation());
		}
		
		if( calculateTiltTime ){
			// The single remaining warning expires once the deadline passes. Example: first nudge
			// at t=0 sets the deadline to 15, and after t=15 the count returns to 0.
			if(tiltCount == 1 && Time.time > tiltTimeMax){
				tiltCount --;
				calculateTiltTime = false;
				
				
			}
			
			// A second warning falls back to one once only one window remains. Example: nudges at
			// t=0 and t=5 give a deadline of 30. At t=15, 30−15 ≤ 15, so the count becomes 1, and
			// it clears after t=30.
			if( tiltCount == tiltCountMax && tiltTimeMax - Time.time <=tiltTime ){
				tiltCount --;
			}
		}
	}
	
	private IEnumerator DelayToChangeOrientation(){
		yield return null;
		gameEvent.eventType = Constants.GameEvents.ORIENTATION_CHANGE;
		EventManager.dispatchGameEvent(gameEvent);
	}
	
	private void TableTilt(){
		tiltCount ++;
		// A third nudge while two warnings are active goes past the maximum of 2 and tilts the
		// table.
		if( tiltCount > tiltCountMax ){
			calculateTiltTime = false;
			// Clears the count so the next ball starts tilting from zero.
			tiltCount = 0;
			LockControls();
			gameEvent2.eventType = Constants.GameEvents.TABLE_TILT;
			EventManager.dispatchGameEvent( gameEvent2 );
			
			gameEvent2.eventType = Constants.GameEvents.DMD_TWOLINE_TEXT;
			gameEvent2.data_string_1 = "TABLE TILT";
			gameEvent2.data_string_2 = "MAXED OUT";
			EventManager.dispatchGameEvent( gameEvent2 );
			
		}else{
			gameEvent2.eventType = Constants.GameEvents.DMD_TWOLINE_TEXT;
			gameEvent2.data_string_1 = "TABLE TILT";
			gameEvent2.data_string_2 = "WARNING "+tiltCount;
			EventManager.dispatchGameEvent( gameEvent2 );
			
			// The first warning starts a fresh deadline, and later warnings extend it by one
			// window.
			if(tiltCount==1){
				tiltTimeMax = Time.time + tiltTime;
			}else{
				tiltTimeMax += tiltTime;
			}
			calculateTiltTime = true;
		}
	}
	
	
	public void OnGameEvent( EventForGame eventFromGame ){
		if( eventFromGame.eventType == Constants.GameEvents.NUGE_TABLE_LEFT ){
			TableTilt();
		}else if( eventFromGame.eventType == Constants.GameEvents.NUGE_TABLE_RIGHT ){
			TableTilt();
		}else if( eventFromGame.eventType == Constants.GameEvents.NUGE_TABLE_UP ){
			TableTilt();
		}else if( eventFromGame.eventType == Constants.GameEvents.BALL_SAVE_USED ){
			isPlayfieldControlsEnabled = true;
		}else if( eventFromGame.eventType == Constants.GameEvents.LAUNCH_BALL ){
			isLaunchCapable = false;
		}else if( eventFromGame.eventType == Constants.GameEvents.BALL_READY ){
			isLaunchCapable = true;
		}else if( eventFromGame.eventType == Constants.GameEvents.MENU_SHOW ){
			isPlayfieldControlsEnabled = false;
		}else if( eventFromGame.eventType == Constants.GameEvents.MENU_HIDE ){
			isPlayfieldControlsEnabled = true;
		}else if( eventFromGame.eventType == Constants.GameEvents.PLAY ){
			isPlayfieldControlsEnabled = true;
		}else if( eventFromGame.eventType == Constants.GameEvents.GAME_OVER ){
			LockControls();
		}else if( eventFromGame.eventType == Constants.GameEvents.BALL_LOST ){
			// Losing a ball discards any pending tilt warnings.
			calculateTiltTime = false;
			tiltCount = 0;
			LockControls();
		}else if( eventFromGame.eventType == Constants.GameEvents.ORIENTATION_CHANGE ){
			// Screen.width/2 is integer division before the float conversion. For example, a width
			// of 1025 gives 512.
			float screenWidthHalf = Screen.width/2;
			for (int i = 0; i<5; i++) {
				// Every cache entry was created as a PlayFieldInputTarget in Awake, so this cast
				// holds for keys 0 to 4.
				PlayFieldInputTarget pfit = touchItemTargetCache[i] as PlayFieldInputTarget;
				pfit.screenWidthHalf = screenWidthHalf;
			}
		}
	}
	
	/// <summary>
	/// Also drops all four flippers, so a key or touch still held cannot leave one raised.
	/// </summary>
	private void LockControls(){
		isPlayfieldControlsEnabled = false;
		isLaunchCapable = false;
		flipperLeftBottom.Animate(false);
		flipperLeftTop.Animate(false);
		flipperRightBottom.Animate(false);
		flipperRightMiddle.Animate(false);
	}
	
	public void OnScreenInputEvent(InputEventDTO eventParams){
		// Touches are ignored entirely while playfield controls are off.
		if(isPlayfieldControlsEnabled){
			int vectorCount = eventParams.screenVOActiveCount;
			for (int i = 0; i<vectorCount; i++) {
				InputVO inputVO = eventParams.screenVOCollection[i];
				if( inputVO.InUse ){
					MELVIZOInputInterpreterBase MELVIZOInputInterpreter;
					
					if( inputVO.phase == TouchPhase.Began ){
						MELVIZOInputInterpreter = touchItemTargetCache[inputVO.fingerId];
						// Began binds the finger to its fixed target so that later phases with the
						// same id reach the same interpreter.
						touchItems[inputVO.fingerId]=MELVIZOInputInterpreter;
						MELVIZOInputInterpreter.InputEvents(inputVO);
					}else if( inputVO.phase == TouchPhase.Canceled || inputVO.phase == TouchPhase.Ended ){
						if( touchItems.TryGetValue( inputVO.fingerId, out MELVIZOInputInterpreter ) ){
							if( MELVIZOInputInterpreter != null ){
								MELVIZOInputInterpreter.InputEvents(inputVO);
							}
							// Ended or Canceled forwards the last phase, then frees the finger.
							touchItems[inputVO.fingerId] = null;
						}
					}else if( inputVO.phase == TouchPhase.Moved || inputVO.phase == TouchPhase.Stationary ){
						if( touchItems.TryGetValue( inputVO.fingerId, out MELVIZOInputInterpreter ) ){
							if( MELVIZOInputInterpreter != null ){
								MELVIZOInputInterpreter.InputEvents(inputVO);
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Launching depends only on isLaunchCapable, so Return works even while the playfield controls
	/// are locked.
	/// </summary>
	public void OnPeripheralInputEvent(InputEventDTO eventParams){
		int vectorCount = eventParams.peripheralVOActiveCount;
		for (int i = 0; i<vectorCount; i++) {
			
			InputVO inputVO = eventParams.peripheralVOCollection[i];
			if( inputVO.InUse ){
				
				if( isLaunchCapable && inputVO.keyCode == KeyCode.Return && inputVO.phase == TouchPhase.Began ){
					gameEvent.eventType = Constants.GameEvents.LAUNCH_BALL;
					EventManager.dispatchGameEvent( gameEvent );
				}
				
				if( isPlayfieldControlsEnabled ){
					// LeftControl raises both left flippers on press and lowers them on release.
					if( inputVO.keyCode == KeyCode.LeftControl ){
						if( inputVO.phase == TouchPhase.Began ){
							flipperLeftBottom.Animate(true);
							flipperLeftTop.Animate(true);
						}else if( inputVO.phase == TouchPhase.Ended ){
							flipperLeftBottom.Animate(false);
							flipperLeftTop.Animate(false);
						}
					}
					
					// RightControl drives the bottom-right and middle-right flippers together.
					if( inputVO.keyCode == KeyCode.RightControl ){
						if( inputVO.phase == TouchPhase.Began ){
							flipperRightBottom.Animate(true);
							flipperRightMiddle.Animate(true);
						}else if( inputVO.phase == TouchPhase.Ended ){
							flipperRightBottom.Animate(false);
							flipperRightMiddle.Animate(false);
						}
					}
					
					// RightShift sends NUGE_TABLE_LEFT and LeftShift sends NUGE_TABLE_RIGHT. Each
					// of these, like Space, also reaches this class's OnGameEvent and counts as a
					// tilt.
					if( inputVO.keyCode == KeyCode.RightShift && inputVO.phase == TouchPhase.Began ){
						gameEvent.eventType = Constants.GameEvents.NUGE_TABLE_LEFT;
						EventManager.dispatchGameEvent( gameEvent );
					}
					
					if( inputVO.keyCode == KeyCode.LeftShift && inputVO.phase == TouchPhase.Began ){
						gameEvent.eventType = Constants.GameEvents.NUGE_TABLE_RIGHT;
						EventManager.dispatchGameEvent( gameEvent );
					}
					
					if( inputVO.keyCode == KeyCode.Space && inputVO.phase == TouchPhase.Began ){
						gameEvent.eventType = Constants.GameEvents.NUGE_TABLE_UP;
						EventManager.dispatchGameEvent( gameEvent );
					}
				}
				
			}
		}
	}
}
