using UnityEngine;
using System.Collections.Generic;

/**
 * 
 * MELVIZO Input only passes MELVIZOInputInterpreterBase classes, so you need to use that to override handling of a piece of input
 * 
 */
public class MELVIZOInputNetwork : MonoBehaviour {
	
	// setup for the onG-c Ray-cast channel (which is on another layer pay attention !
	private int layerMask;
	
	public MELVIZOComponentManager componentManager; // everything knows about the compenentManager singleton
	
	// we need a collection of targets the same size as all the possible mouse or touch targets, so that we can store a ref or stop to the a currently active target list
	private List<InputTargetStorage> touchItems = new List<InputTargetStorage>();
	
	public List<MELVIZOInputInterpreterBase> MELVIZODisplayMaskItems = new List<MELVIZOInputInterpreterBase>();	
	
	private void Awake () {
		layerMask = 1 << LayerMask.NameToLayer("OrthographicRendered");	
		
		for(int i=0;i<5;i++) {
			touchItems.Add(ScriptableObject.CreateInstance<InputTargetStorage>());
		}
	}
	
	private void Start () {
		InputManager.inputController.screenInputEvent += OnScreenInputEvent;
	}

	private void OnDestroy () {
		InputManager.inputController.screenInputEvent -= OnScreenInputEvent;
	}
	
	public void OnScreenInputEvent (InputEventDTO eventParams) {
		int eventLength = eventParams.screenVOActiveCount;
		InputVO inputVO;
		for(int i=0;i<eventLength;i++) {
			inputVO = eventParams.screenVOCollection[i];
			
			// first do the a line ancient approach to see if there collider was hit
			// iterate all the masks, test all the MELVIZODisplays in each mask
			for(int k=0;k<MELVIZODisplayMaskItems.Count;k++) {
				MELVIZODisplayMaskItems[k].InputEvents(inputVO);
			}
			
			
			// lets ray cast against the camera for all active input starts and moves 
			if(inputVO.InUse) {
				if(inputVO.phase == TouchPhase.Began) {
					Ray objectHit = componentManager.cameraCache.GUICamera.ScreenPointToRay(inputVO.position);
					RaycastHit hit;
					if (Physics.Raycast (objectHit, out hit, 200, layerMask)){
						MELVIZOInputInterpreterBase typed = hit.collider.GetComponent<MELVIZOInputInterpreterBase>(); // cached ref 
						if(typed != null) {
							touchItems[inputVO.fingerId].target = typed;
							touchItems[inputVO.fingerId].isActive = true;
							typed.InputEvents(inputVO);  
						}
					}
				} else {
					if(touchItems[inputVO.fingerId].isActive) {
						touchItems[inputVO.fingerId].target.InputEvents(inputVO);
					}
					
					if(inputVO.phase == TouchPhase.Ended || inputVO.phase == TouchPhase.Canceled) { // housekeeping clean up to remove from the activity list 
						touchItems[inputVO.fingerId].isActive = false;
					}
				}
			}
		}
	}
}
