/*
 * Owns the menu panels and routes game events to an SKStateMachine that starts in MenuIntro. It
 * does nothing until OnApplicationReady creates the machine, subscribes to EventManager and loads
 * the shared DTO, so no event reaches the machine before it exists. It also shows the active
 * user's name and blinks the previous-button arrow after a name is entered.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

//MenuManager, is the SKStateMachine Context Class
public class MenuManager : MonoBehaviour
{
	public MELVIZODisplay pauseButton;
	public MELVIZODisplay previousButton;
	public MELVIZODisplay rootMenu;
	public MELVIZODisplay highScoresMenu;
	public MELVIZODisplay cameraMenu;
	public MELVIZODisplay createUserMenu;
	public MELVIZODisplay chooseUserMenu;
	public MELVIZODisplay mainItems;
	public MELVIZODisplay startButton;
	public MELVIZODisplay miniMenuIntroNoplayer;
	public MELVIZODisplay miniMenuIntroHasPlayer;
	public MELVIZOSprite miniMenuGameOverPlayer;
	public MELVIZOSprite previousButtonArrowLit;
	public MELVIZODisplay submitScoresMenu;
	public MELVIZOText usernameMainMenu;
	public MELVIZOText usernameMiniMenu;
	public MELVIZODisplay tableGuideMenu;
	
	private ApplicationDataDTO DTO;

	public bool loadOnlineScorespending;
			
	// state machine
	private SKStateMachine<MenuManager> _machine; 
	

	private void Awake ()
	{
		// Keeps the menu alive across scene loads.
		DontDestroyOnLoad(this);		
	}

	private void Start ()
	{	
		
	}
	
	public void setMenusUserName()
	{
		// A lastUserIndex of -1 means no user is chosen; only the main-menu label is set here.
		if(DTO.lastUserIndex!=-1)
			usernameMainMenu.SetText(DTO.users[DTO.lastUserIndex].userName);	
		else
			usernameMainMenu.SetText("No Active User");	
	}

	//called by the Main Menu Script when application ready is complete
	public void OnApplicationReady()
	{
		// Built before subscribing, so OnGameEvent always has a machine to call.
		_machine=new SKStateMachine<MenuManager>(this,new MenuIntro());

		//We listen to the Game/Table effects for Bonus/score etc....
		
		EventManager.gameEvent+=OnGameEvent;
		
		// Must be set before setMenusUserName reads it.
		DTO=ApplicationFactory.DTO;
		
		setMenusUserName();
	}
	
	//We pass the EventManager events to the StateMachine
	public void OnGameEvent(EventForGame gameEvent)
	{
		_machine.OnGameEvent(gameEvent);
	}
	
	//Called when clicking Done on Player name entry. Alerts player that he is active by blinking arrow
	public void BlinkPreviousArrow()
	{
		// The arrow starts at full alpha and fades to 0 over one second of unscaled time, then
		// OnArrowBlinkComplete hides it.
		previousButtonArrowLit.rendererCache.sharedMaterial.SetFloat("_Alpha",1);
		HOTween.To (previousButtonArrowLit.rendererCache.material,1,new TweenParms().Prop("color",new PlugSetFloat(0).Property("_Alpha")).OnComplete(OnArrowBlinkComplete).UpdateType(UpdateType.TimeScaleIndependentUpdate));
	}
	
	//Removes arrow highlighter
	public void OnArrowBlinkComplete()
	{
		// turn light off at previous button
		previousButtonArrowLit.gameObject.active=false;	
	}
}
