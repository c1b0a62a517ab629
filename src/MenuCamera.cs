/*
 * Menu state that shows the camera submenu and keeps its view buttons in step with the current
 * camera view. On every entry begin activates the submenu and the back button. Only on the first
 * entry does it find the five view buttons and the ball-tracking button as named children of the
 * submenu, and later entries reuse those references. The current view comes from the shared DTO on
 * each begin and from CAMERA_VIEW_CHANGE events. MENU_HIDE switches to MenuHide, MENU_PREVIOUS
 * pops back to the previous state, and end hides both controls.
 */
using UnityEngine;

public class MenuCamera : SKState<MenuManager>{
	
	private Transform transformCache;
	
	private CameraViewSelect view_1;
	private CameraViewSelect view_2;
	private CameraViewSelect view_3;
	private CameraViewSelect view_4;
	private CameraViewSelect view_5;
	
	private CameraBallTrackButton ball_tracking;
	
	public string cameraViewDescriptionCurrent;
	
	public bool firstRun = true;
	
	public override void begin(){
		
		_machine.context.cameraMenu.SetActivation( true,false );
		_machine.context.previousButton.SetActivation( true,false );
		_machine.context.BlinkPreviousArrow();
		
		// Transform.Find returns null for a missing child, so each of these child names must exist
		// under the submenu or the GetComponent chain throws.
		if ( firstRun ){
			firstRun = false;
			transformCache 					= _machine.context.cameraMenu.transform;
			view_1 							= transformCache.Find("view_1").gameObject.GetComponent<CameraViewSelect>();
			view_2 							= transformCache.Find("view_2").gameObject.GetComponent<CameraViewSelect>();
			view_3 							= transformCache.Find("view_3").gameObject.GetComponent<CameraViewSelect>();
			view_4 							= transformCache.Find("view_4").gameObject.GetComponent<CameraViewSelect>();
			view_5 							= transformCache.Find("view_5").gameObject.GetComponent<CameraViewSelect>();
			ball_tracking 					= transformCache.Find("ball_tracking").gameObject.GetComponent<CameraBallTrackButton>();
		}
		cameraViewDescriptionCurrent 	= ApplicationFactory.DTO.cameraViewDescriptionCurrent;
		
		ValidateViewButtons();
		// This reapplies the tracking button's own current state, so its look matches it each time
		// the menu opens.
		ball_tracking.SetState( ball_tracking.currentState );
	}
	
	public void ValidateViewButtons()
	{
		// Reset setups input events to enable/disable
		if ( view_1.gameObject.CompareTag( cameraViewDescriptionCurrent ) ){
			view_1.SetState( true );
		} else {
			view_1.SetState( false );
		}
			
		if ( view_2.gameObject.CompareTag( cameraViewDescriptionCurrent ) ){
			view_2.SetState( true );
		} else {
			view_2.SetState( false );
		}
		
		if ( view_3.gameObject.CompareTag( cameraViewDescriptionCurrent ) ){
			view_3.SetState( true );
		} else {
			view_3.SetState( false );
		}
		
		if ( view_4.gameObject.CompareTag( cameraViewDescriptionCurrent ) ){
			view_4.SetState( true );
		} else {
			view_4.SetState( false );
		}
		
		if ( view_5.gameObject.CompareTag( cameraViewDescriptionCurrent ) ){
			view_5.SetState( true );
		} else {
			view_5.SetState( false );
		}
		
	}
	
	public override void OnGameEvent( EventForGame gameEvent ){
		
		if ( gameEvent.eventType == Constants.GameEvents.MENU_HIDE ){
			_machine.changeState<MenuHide>();
		}
		
		if ( gameEvent.eventType == Constants.GameEvents.MENU_PREVIOUS ){
			_machine.popState();
		}
		
		if ( gameEvent.eventType == Constants.GameEvents.CAMERA_VIEW_CHANGE ){
			// data_string_1 carries the tag of the newly chosen view.
			cameraViewDescriptionCurrent = gameEvent.data_string_1;
			ValidateViewButtons();
		}
	}
	
	public override void end(){
		
		_machine.context.cameraMenu.SetActivation( false,false );
		_machine.context.previousButton.SetActivation( false,false );
		
	}
}
