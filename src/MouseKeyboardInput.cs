/*
 * Turns mouse buttons and six keys into the same InputVO records used for touches and fires them
 * through the base-class events. Process runs once per call, comparing the mouse position with the
 * previous call. It fills slots in inputEventDTO, packs the active screen slots to the front and
 * reports their count.
 */
using UnityEngine;

public class MouseKeyboardInput : InputControllerBase{
	private bool mustFireEvent = false;
	private KeyCode[] keyCodes = new KeyCode[6];
	private Vector2 mousePositionStart;
	private Vector2 mousePositionCurrent;
	private Vector2 mousePositionPrevious;
	private string newCharacter;

	public MouseKeyboardInput() : base(){
	}
	
	private void Awake(){
		// There are three screen slots, one per mouse button 0–2, and five peripheral slots, which
		// caps key events at five per call.
		inputEventDTO = ScriptableObject.CreateInstance<InputEventDTO>();
		inputEventDTO.screenVOCOllectionLength = 3;
		inputEventDTO.screenVOCollection = new InputVO[inputEventDTO.screenVOCOllectionLength];
		for(int i = 0; i < inputEventDTO.screenVOCOllectionLength; i++){
			inputEventDTO.screenVOCollection[i] = new InputVO();
		}

		inputEventDTO.peripheralVOCOllectionLength = 5;
		inputEventDTO.peripheralVOCollection = new InputVO[inputEventDTO.peripheralVOCOllectionLength];
		for(int i = 0; i < inputEventDTO.peripheralVOCOllectionLength; i++){
			inputEventDTO.peripheralVOCollection[i] = new InputVO();
		}

		keyCodes[0] = KeyCode.LeftControl;
		keyCodes[1] = KeyCode.RightControl;
		keyCodes[2] = KeyCode.LeftShift;
		keyCodes[3] = KeyCode.RightShift;
		keyCodes[4] = KeyCode.Space;
		keyCodes[5] = KeyCode.Return;
	}

	public override void Process(){
		mustFireEvent = false;
		int i = 0;
		InputVO vo;
		int activeCounter = 0;
		
		//screen input
		if(interpretScreenInput){
			mousePositionCurrent.x = Input.mousePosition.x;
			mousePositionCurrent.y = Input.mousePosition.y;
			for( ; i <inputEventDTO.screenVOCOllectionLength; i++){
				vo = inputEventDTO.screenVOCollection[i];
				vo.InUse = false;
				if(Input.GetMouseButton(i)){
					mustFireEvent = true;
					vo.InUse = true;
					// The delta is measured against the position from the previous Process call,
					// so a held button that has not moved becomes Stationary and keeps its old
					// position.
					vo.deltaPosition = mousePositionCurrent - mousePositionPrevious;
					float magnitude = vo.deltaPosition.sqrMagnitude;
					if(magnitude == 0){
						vo.phase = TouchPhase.Stationary;
					}else{
						vo.phase = TouchPhase.Moved;
						vo.position = mousePositionCurrent;
					}
				}
				
				// The Down and Up checks come after the held check, so they override its phase in
				// the call where they fire.
				if(Input.GetMouseButtonDown(i)){
					vo.fingerId = i;
					vo.phase = TouchPhase.Began;
					vo.InUse = true;
					mustFireEvent = true;
					vo.deltaPosition = Vector2.zero;
					mousePositionStart = mousePositionCurrent;
					vo.position = mousePositionCurrent;
				}
				
				if(Input.GetMouseButtonUp(i)){
					vo.fingerId = i;
					vo.InUse = true;
					mustFireEvent = true;
					vo.phase = TouchPhase.Ended;
				}
				
				if(vo.InUse){
					// activeCounter never exceeds i, so this copies the slot onto itself or into
					// an earlier one. For example, if only button 2 is active, its data ends up in
					// slot 0.
					InputVO vo2 = inputEventDTO.screenVOCollection[activeCounter];
					vo2.InUse = vo.InUse;
					vo2.fingerId = vo.fingerId;
					vo2.position = vo.position;
					vo2.deltaPosition = vo.deltaPosition;
					vo2.phase = vo.phase;
					activeCounter++;
				}
			}
			mousePositionPrevious = mousePositionCurrent;
			
			if(mustFireEvent){
				inputEventDTO.screenVOActiveCount = activeCounter;
				FireScreenInputEvent(inputEventDTO);
			}
		}
		
		//peripheral input
		if(interpretPeripheralInput){
			mustFireEvent = false;
			i = 0;
			int j;
			int jMax = keyCodes.Length;
			for( ; i < inputEventDTO.peripheralVOCOllectionLength; i++){
				vo = inputEventDTO.peripheralVOCollection[i];
				vo.InUse = false;
			}

			// i now counts filled slots, and each key down or key up takes one. Once all five are
			// used, the up check is skipped and the loop breaks.
			i = 0;
			for(j = 0; j < jMax; j++){
				if(Input.GetKeyDown(keyCodes[j])){
					vo = inputEventDTO.peripheralVOCollection[i];
					vo.InUse = true;
					vo.phase = TouchPhase.Began;
					vo.keyCode = keyCodes[j];
					mustFireEvent = true;
					i++;
				}
				
				if(i < inputEventDTO.peripheralVOCOllectionLength && Input.GetKeyUp(keyCodes[j])){
					vo = inputEventDTO.peripheralVOCollection[i];
					vo.InUse = true;
					vo.phase = TouchPhase.Ended;
					vo.keyCode = keyCodes[j];
					mustFireEvent = true;
					i++;
				}
				
				if(i == inputEventDTO.peripheralVOCOllectionLength){
					break;
				}
			}
			
			if(mustFireEvent){
				inputEventDTO.peripheralVOActiveCount = i;
				FirePeripheralInputEvent(inputEventDTO);
			}
		}
	}

	private string GetPlatformReturn(){
		return "\r";
	}
}
