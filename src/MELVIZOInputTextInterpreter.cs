using UnityEngine;

/**
 * 
 * Utility for examining inputs - converting them into gestures and clicks etc..
 * 
 * 
 */


public class MELVIZOInputTextInterpreter : MELVIZOInputInterpreterBase {
	
 	public MELVIZOTextInput targetDisplay;
	
	public bool validatingDesktopKeyboard;
	public bool validatingMobileKeyboard;
	
	public bool isActive;
	
	// boiler plate copied from the MELVIZOInputBasis class, so we can test against up input etc, with the same simplicty of access as a sprite
	public void Start () {
		create();	
		enabled = false;
	}
	
	
	public override void create () {
		base.create();
		if(targetDisplay == null) {
			targetDisplay = gameObject.GetComponent<MELVIZOTextInput>(); // not so great 
		}
	}
	
	public void OnDestroy () {

	}
	
	public void ActivateDesktopKeyboard (bool makeActive) {
		isActive = makeActive;
		if(makeActive) {
			targetDisplay.setCursorActivation(true);
			targetDisplay.SetText(string.Empty);
			enabled = true;
			validatingDesktopKeyboard = true;
			return;
		}
		targetDisplay.setCursorActivation(false);
		validatingDesktopKeyboard = false;
		enabled = false;
	}
	
	public void ActivateMobileKeyboard (bool makeActive)  {
		isActive = makeActive;
		if(makeActive) {
			targetDisplay.setCursorActivation(true);
			targetDisplay.SetText(string.Empty);
			validatingMobileKeyboard = true;
			enabled = true;
			return;
		}
		targetDisplay.setCursorActivation(false);
		validatingMobileKeyboard = false;
		enabled = false;
	}
	
	public void Update () {
		if(Input.inputString != string.Empty) {
  			targetDisplay.validateAddingChar(Input.inputString);
			targetDisplay.SetText(targetDisplay.text);
		}
		
		if(validatingDesktopKeyboard) {
			if(Input.GetMouseButtonDown(0)) {
				ActivateDesktopKeyboard(false);
			}
		}
	}

	public override void InputEvents (InputVO inputData) {
		gestureInterpreter.Interpret(inputData);
		// test if the inputs click start has hit this display, activate the general purpose keyboard, and attach the input to the textInput
		
		if(gesture.type == Gesture.GestureType.CLICK) {
			if(!isActive) {
				ActivateDesktopKeyboard(true); 
			}else {
				ActivateDesktopKeyboard(false);
			}
		}
	}
}
