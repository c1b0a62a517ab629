/*
 * Copies up to five current touches into reusable InputVO slots and fires a screen input event
 * whenever any touch exists.
 */
using UnityEngine;

public class TouchInput : InputControllerBase{
	public TouchInput() : base(){
	}
	
	private void Awake(){
		inputEventDTO = ScriptableObject.CreateInstance<InputEventDTO>();
		inputEventDTO.screenVOCOllectionLength = 5;
		inputEventDTO.screenVOCollection = new InputVO[inputEventDTO.screenVOCOllectionLength];
		for(int i = 0; i < inputEventDTO.screenVOCOllectionLength; i++){
			inputEventDTO.screenVOCollection[i] = new InputVO();
		}
	}

	public override void Process(){
		if(interpretScreenInput){
			// The active count is Input.touchCount itself and is written even when it is zero,
			// while only the first five touches are copied below.
			int count = inputEventDTO.screenVOActiveCount = Input.touchCount;
			if(count > 0){
				Touch touch;
				InputVO vo;
				for(int i = 0; i < inputEventDTO.screenVOCOllectionLength; i++){
					vo = inputEventDTO.screenVOCollection[i];
					vo.InUse = false;
					if(i < count){
						touch = Input.GetTouch(i);
						vo.InUse = true;
						vo.fingerId = touch.fingerId;
						vo.position = touch.position;
						vo.deltaPosition = touch.deltaPosition;
						vo.tapCount = touch.tapCount;
						vo.phase = touch.phase;
					}
				}
				FireScreenInputEvent(inputEventDTO);
			}
		}
	}
}
