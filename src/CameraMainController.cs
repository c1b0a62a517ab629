/*
 * Moves the main camera between five fixed table views, follows the ball during launch and jolts
 * the camera rig on table nudges, all in response to EventManager events. OnGameEvent records the
 * game phase in gameState, which decides whether a view change applies now or is held until
 * multi-ball ends. changeView sets the target pose, publishes the view name to the shared DTO and
 * tweens the camera there. Update runs only while ball tracking has enabled the component.
 */
using UnityEngine;
using Holoville.HOTween;

public class CameraMainController : MonoBehaviour
{
	//DELAYED APPLICATION READY HACK
	public Vector3 currentCamPosition;
	/// <summary>
	/// Together with currentCamPosition, this is the pose of the selected view that
	/// AnimateToCurrentSettings tweens to; only changeView assigns them.
	/// </summary>
	public Quaternion currentCamRotation;
	public float currentCamFOV;
	public AnimationClip move_Animation_1;
	public AnimationClip move_Animation_2;
	public Animation animationCache;

	/// <summary>
	/// Five preset poses, from CAM_VIEW_1 (highest and steepest) down to CAM_VIEW_5 (lowest and
	/// flattest), all centred on x = 0.
	/// </summary>
	private Vector3 cam1Position 	= new Vector3(  0f,	20.7f,	-18.2f);
	private Quaternion cam1Rotation = 		Quaternion.Euler(48.6f,	0,	0);
	
	private Vector3 cam2Position 	= new Vector3(  0f,	17f,	-18.2f);
	private Quaternion cam2Rotation = 		Quaternion.Euler(43.14f,0,	0);

	private Vector3 cam3Position 	= new Vector3(  0f,	12.3f,	-19.1f);
	private Quaternion cam3Rotation = 		Quaternion.Euler(34.09f,0,	0);
	
	private Vector3 cam4Position	= new Vector3(  0f,	8.5f,	-17.68f);
	private Quaternion cam4Rotation = 		Quaternion.Euler(27f,	0,	0);

	private Vector3 cam5Position 	= new Vector3(  0f,	4.9f,	-15.11f);
	private Quaternion cam5Rotation = 		Quaternion.Euler(19.6f,	0,	0);

	/// <summary>
	/// Last phase event seen: multi-ball blocks tracking and defers view changes, and the intro
	/// suppresses the view tween.
	/// </summary>
	private Constants.GameEvents gameState;

	private Transform ballToTrack;
	private Vector3 ballToTrackStartedPosition;
	private Transform transformCache;
	/// <summary>
	/// Offset from the ball's launch position to the camera, with x forced to 0 so tracking adds no
	/// sideways offset.
	/// </summary>
	private Vector3 CameraBallPositionDifference;
	public float CameraBallTrackLerpMultiplier				=2f;
	/// <summary>
	/// Ramps from 0 toward CameraBallTrackLerpMultiplier while tracking, so the camera starts
	/// following gently.
	/// </summary>
	public float CameraBallTrackLerpMultiplierEased;
	
	private float nudgeForce								=0.2f;
	private bool isCameraShaking;
	/// <summary>
	/// View to restore when multi-ball ends; a CAMERA_VIEW_CHANGE during multi-ball only updates
	/// this.
	/// </summary>
	private string cameraViewDescriptionStored;
	private string cameraViewDescriptionCurrent;
	
	/// <summary>
	/// Parent of the camera; shakes move it, so the camera's own tweens and tracking are not
	/// disturbed.
	/// </summary>
	private Transform holder;
	
	private void Awake()
	{
		enabled 					= false; //it is enabled when the ball is shot and disabled when the ball is out
		transformCache				= transform;	
		isCameraShaking				= false;
		holder						= transformCache.parent;
		animationCache				= gameObject.GetComponent<Animation>();
		cameraViewDescriptionCurrent= "CAM_VIEW_4";

		// Subscribes before the object is deactivated below; the handler stays attached, so
		// ON_APPLICATION_READY still reaches it and turns the camera back on.
		EventManager.gameEvent		+= OnGameEvent;
		
		gameObject.active			= false;
	}

	private void OnDestroy()
	{
		EventManager.gameEvent		-= OnGameEvent;
	}

	void OnApplicationReady() {
		gameObject.active=true;
		//make this value available in the game settings menu data transfer
		ApplicationFactory.DTO.cameraViewDescriptionCurrent=cameraViewDescriptionCurrent;
	}
	
	public void OnGameEvent(EventForGame eventFromGame)
	{
		if(eventFromGame.eventType==Constants.GameEvents.ON_APPLICATION_READY)
			OnApplicationReady();

		if(eventFromGame.eventType==Constants.GameEvents.GAME_INTRO)
		{
			gameState=eventFromGame.eventType;
			animationCache.Play(move_Animation_1.name);			
		}
		
		if(eventFromGame.eventType==Constants.GameEvents.BALL_READY)
		{
			gameState=eventFromGame.eventType;
			animationCache.Stop();
			// Applies the view last chosen, which starts as CAM_VIEW_4.
			changeView(cameraViewDescriptionCurrent);
		}

		
		if(eventFromGame.eventType==Constants.GameEvents.CAMERA_VIEW_CHANGE)
		{		
			// During multi-ball the camera stays on CAM_VIEW_1, and the request is only remembered
			// for SINGLE_BALL.
			if(gameState==Constants.GameEvents.MULTI_BALL_STARTED)
				cameraViewDescriptionStored=eventFromGame.data_string_1;
			else 
				changeView(eventFromGame.data_string_1);
		}
		
		if(eventFromGame.eventType==Constants.GameEvents.NUGE_TABLE_LEFT)
			CameraShake(eventFromGame.eventType);
				
		if(eventFromGame.eventType==Constants.GameEvents.NUGE_TABLE_RIGHT)
			CameraShake(eventFromGame.eventType);
				
		if(eventFromGame.eventType==Constants.GameEvents.NUGE_TABLE_UP)
			CameraShake(eventFromGame.eventType);		
				
		if(eventFromGame.eventType==Constants.GameEvents.ACTIVE_BALL)
		{
			// Only the reference is kept here; following starts on CAMERA_TRACK_BALL_STARTED.
			ballToTrack=eventFromGame.gameObjectReference.transform;
		}		
		
		if(eventFromGame.eventType==Constants.GameEvents.CAMERA_TRACK_BALL_STARTED && gameState!=Constants.GameEvents.MULTI_BALL_STARTED)
		{
			//record information
			ballToTrackStartedPosition=ballToTrack.position;
			// Example: camera at (0, 8.5, -17.68) and ball at (3, 1, -10) give an offset of (0,
			// 7.5, -7.68) once x is zeroed.
			CameraBallPositionDifference=transformCache.position-ballToTrackStartedPosition;
			CameraBallPositionDifference.x=0;
			CameraBallTrackLerpMultiplierEased=0;
			
			enabled=true;	//trigger CameraBallTracker on ball delayed launch (15sec)
		}

		if(eventFromGame.eventType==Constants.GameEvents.CAMERA_TRACK_BALL_ENDED && gameState!=Constants.GameEvents.MULTI_BALL_STARTED)
		{
			enabled=false;
			// Stops following and tweens back to the view pose over 0.6 s of unscaled time.
			AnimateToCurrentSettings(.6f);
		}		
		
		if(eventFromGame.eventType==Constants.GameEvents.MULTI_BALL_STARTED)
		{
			enabled=false;
			gameState=eventFromGame.eventType;
			// Saves the view in use so SINGLE_BALL can return to it.
			cameraViewDescriptionStored=cameraViewDescriptionCurrent;
			changeView("CAM_VIEW_1");
		}

		if(eventFromGame.eventType==Constants.GameEvents.SINGLE_BALL)
		{
			gameState=eventFromGame.eventType;
			// Returns to the view stored when multi-ball began, or to the last view requested
			// during it.
			changeView (cameraViewDescriptionStored);
		}
		
	}
	
	private void Update() {
		//calculate target
		Vector3 calculatedTargetDestination=ballToTrack.position;
		calculatedTargetDestination.x/=2;			//restain the Cameras ability to rotate on the X axis, divide the track position by the Max rotation Angle of the camera
		// Example: a ball at x = 4 gives a target x of 2; the offset adds only height and depth.
		calculatedTargetDestination+=CameraBallPositionDifference;


		//lerp towards destination
		CameraBallTrackLerpMultiplierEased=Mathf.Lerp (CameraBallTrackLerpMultiplierEased,CameraBallTrackLerpMultiplier,Time.deltaTime);
		// Each frame the camera covers deltaTime times the eased multiplier of the remaining
		// distance, so at 60 fps with the multiplier near 2 it covers about 3% per frame.
		transformCache.position=Vector3.Lerp(transformCache.position,calculatedTargetDestination,Time.deltaTime*CameraBallTrackLerpMultiplierEased);		
		
		
	}
	
	
	
	public void CameraShake(Constants.GameEvents gameEventForShake)
	{
		// A nudge that arrives while a shake is running is ignored until CameraShakeComplete
		// clears the flag.
		if(!isCameraShaking)
		{
			isCameraShaking=true;
			Vector3 shakeTarget=holder.position;
			
			if(gameEventForShake==Constants.GameEvents.NUGE_TABLE_LEFT)
				shakeTarget.x+=nudgeForce;				
			
			if(gameEventForShake==Constants.GameEvents.NUGE_TABLE_RIGHT)
				shakeTarget.x+=nudgeForce*-1;
			
			if(gameEventForShake==Constants.GameEvents.NUGE_TABLE_UP)
				shakeTarget.z+=nudgeForce;

			holder.position=shakeTarget;
			
			// Springs the holder back to the world origin over 0.4 s of unscaled time with an
			// elastic ease; completion allows shaking again.
			HOTween.To(holder,.4f,new TweenParms().Prop("position",Vector3.zero).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseOutElastic).OnComplete(CameraShakeComplete));
		}
		
	}
	
	public void CameraShakeComplete()
	{
		isCameraShaking=false;
	}
	
	public void AnimateToCurrentSettings(float time)
	{
		//careful position must be tweened before rotation
		HOTween.To (transformCache,time,new TweenParms().Prop("position",currentCamPosition).Prop("rotation",currentCamRotation).UpdateType(UpdateType.TimeScaleIndependentUpdate));
	}
	
	private void changeView(string cameraViewDescription)
	{
		// An unrecognised name is still stored and published, but the pose stays as it was.
		cameraViewDescriptionCurrent=cameraViewDescription;
		ApplicationFactory.DTO.cameraViewDescriptionCurrent=cameraViewDescriptionCurrent;
		
		if(cameraViewDescription=="CAM_VIEW_1")
		{
			currentCamPosition=cam1Position;
			currentCamRotation=cam1Rotation;
			currentCamFOV=35;
		}
		
		if(cameraViewDescription=="CAM_VIEW_2")
		{
			currentCamPosition=cam2Position;
			currentCamRotation=cam2Rotation;
			currentCamFOV=35;
		}
		
		if(cameraViewDescription=="CAM_VIEW_3")
		{
			currentCamPosition=cam3Position;
			currentCamRotation=cam3Rotation;
			currentCamFOV=35;
		}
		
		if(cameraViewDescription=="CAM_VIEW_4")
		{
			currentCamPosition=cam4Position;
			currentCamRotation=cam4Rotation;
			currentCamFOV=35;
		}

		if(cameraViewDescription=="CAM_VIEW_5")
		{
			currentCamPosition=cam5Position;
			currentCamRotation=cam5Rotation;
			currentCamFOV=35;
		}

		if(ballToTrack!=null)
		{
			// Rebases the tracking offset on the new view's pose, using the launch position
			// recorded when tracking last started.
			CameraBallPositionDifference=currentCamPosition-ballToTrackStartedPosition;
			CameraBallPositionDifference.x=0;
		}
		
		if(gameState!=Constants.GameEvents.GAME_INTRO)
			AnimateToCurrentSettings(.5f);
	}
	
	
	//this function is called via animation event, when the scene-intro is complete the animation state moves to the second component (radial movement)
	public void IntroAnimationComplete()
	{
		// Switches from the intro clip to the second clip; BALL_READY later stops it.
		animationCache.Play(move_Animation_2.name);
	}
	
}
