using UnityEngine;
using System.Linq;


public class ApplicationFactory : MonoBehaviour
{
	public static bool firstInstance = false;
	public static int currentLevel = -1; //this doesnt matter because first test will always validate/pass since 2nd level is NEVER 0


	public static ApplicationDataDTO DTO;

	public static EventForGame gameEvent = new EventForGame();
	
	private AudioManager audioManager;
	private EventManager eventManager;
	private InputManager inputManager;
	private ProcessManager processManager;

	public int frameDelay; //setup a time delay so important init operation are handled within the context of a bit of frame delay
	public int frameDelayMax = 2; 
	
	void Awake(){
		if (Application.isPlaying) {
			if(!firstInstance){
				DontDestroyOnLoad(this);
				create();
			}else{
				Destroy( gameObject );
			}
		}		
	}

	private void create(){
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Screen.orientation = ScreenOrientation.AutoRotation;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortrait = true;
		Screen.autorotateToPortraitUpsideDown = true;
		
		Holoville.HOTween.HOTween.Init(true,true, true);
		Holoville.HOTween.HOTween.defUpdateType = Holoville.HOTween.UpdateType.Update;
		
		// CREATE ALL Custom Application Global Managers/Controllers
		processManager 		= gameObject.AddComponent<ProcessManager>();
		inputManager 		= gameObject.AddComponent<InputManager>();

		//Static Classes dont have to inherit from monobehaviors and can be of type UnityEngine.ScriptableObject - more clean
		audioManager 		= ScriptableObject.CreateInstance<AudioManager>();		
		eventManager		= ScriptableObject.CreateInstance<EventManager>();


		// FLAGED AS SET
		DTO = gameObject.AddComponent<ApplicationDataDTO>();
		firstInstance = true;
		StartFrameDelay();
	}
	
	/*--------------------- PUBLIC ---------------------*/	
	
	//Static method to request a new state from the instance
	public static void LoadLevel(int level){
		
		if(currentLevel == level){
			Debug.Log ("A request was made to load the same level - request was ignored");
			return;
		}
	
		gameEvent.eventType = Constants.GameEvents.ON_REQUEST_NEW_SCENE;
		EventManager.dispatchGameEvent(gameEvent);		
		Application.LoadLevel(level);
	}



	public void OnLevelWasLoaded(int level) {
		if(currentLevel != level){
			currentLevel = level;
			StartFrameDelay();
		}
	}

	public void StartFrameDelay(){
		frameDelay = 0;
		enabled = true;	
	}

	public void Update(){
		frameDelay++;
		if(frameDelay > frameDelayMax){
			enabled = false;	 
			OnApplicationReady();
		}
	}

	public void OnApplicationReady(){
		gameEvent.eventType = Constants.GameEvents.ON_APPLICATION_READY;
		EventManager.dispatchGameEvent(gameEvent);
	}

}
