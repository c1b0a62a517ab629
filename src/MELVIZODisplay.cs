/*
 * Holds one node in a tree of 2D displays and builds, sizes and places it from a scaled window
 * rectangle. create must run first: it binds transformCache, makes displayList and finds the
 * shared MELVIZOComponentManager. The Add methods parent new game objects under this transform and
 * link them in with AddChild. Invalidate runs top-down: it turns windowRect into scaled width,
 * height, x and y, sets localPosition from the two registration enums, lets the layout utility
 * move children, then recurses into each child. After that it measures the children's bounds and
 * resizes the collider and mask. InvalidateDisplayLists rebuilds the tree from the transform
 * hierarchy, ordered by displayListIndex.
 */
using UnityEngine;
using System.Collections.Generic;
 
/**
 ******************************************************************
 * Main OnG-Core display, the root of all creations for 2D objects
 ================================
  **/

[ExecuteInEditMode]
 
public class MELVIZODisplay : MonoBehaviour, System.IComparable<MELVIZODisplay> {
	
	/// <summary>
	/// Null until create runs. It is filled by AddChild and rebuilt by InvalidateDisplayLists, and
	/// the recursive methods walk it.
	/// </summary>
	public List<MELVIZODisplay> displayList;					    // generates a list weakref to the subsequent children of this display
	public MELVIZODisplay parent;							// weakref to the parent of this Display if there is one, generated at runtime
	public MELVIZODisplay clippingParent;

	/// <summary>
	/// Invalidate, the rect calculations, setDimensionPreMultiplied and RegisterSpriteForAtlas all
	/// dereference this, so it must be found in create before they run.
	/// </summary>
	public MELVIZOComponentManager componentManager;		// weakRef to a singleton
	
	/// <summary>
	/// Assigned in create, so anything that reads it before create will fail.
	/// </summary>
	public  Transform transformCache;							// also, to stop all the calls coming back to the unity machinery future must use these transformcaches all the time	

	/// <summary>
	/// Output of Invalidate: windowRect size multiplied by the active scale factor, in world units.
	/// </summary>
	public float width = 20f;	   						// displays size
	public float height = 20f;							// displays size

	/// <summary>
	/// Half the parent's width (or half of Screen.width at the root). It is the origin for screen
	/// registration and the base for the off-screen bounds.
	/// </summary>
	public float screenWidthHalf;							// display in world space screen width for positioning etc.. 
	public float screenHeightHalf;						// display in world space screen height for positioning etc..
	/// <summary>
	/// Recomputed by Invalidate from width and height. The rect calculations and
	/// calculatedDisplayListRect read the stored value.
	/// </summary>
	public float widthHalf = 10f;
	public float heightHalf = 10f;

	/// <summary>
	/// Scaled position taken from windowRect by Invalidate. z is set by AddChild as the parent's z
	/// minus one, and Invalidate does not read it.
	/// </summary>
	public float x;										// path of the display in world scale screen referencing TOP - LHS corner always
	public float y;
	public float z;
	
	// scaling 
	public bool useScalingFromWidth;
	/// <summary>
	/// Height scaling is on by default. Invalidate clears useScalingFromWidth if both flags are
	/// set.
	/// </summary>
	public bool useScalingFromHeight = true;
	/// <summary>
	/// When set and a parent exists, Invalidate copies the parent's size into windowRect and resets
	/// position, registration and scaling.
	/// </summary>
	public bool useFloodScreen;
	
	// Collision 
	public BoxCollider boxCollider;					// generated automatically if this display is set to using a collider
	public bool hasCollider;

	/// <summary>
	/// The input that callers edit. Its values are unscaled, and x and y are offsets from the
	/// corner chosen by screenSpatialRegistration.
	/// </summary>
	public Rect windowRect = new Rect(0,0,20,20);			// initial screen setting for this display in scaled down screen space
	public bool mustDrawWindowRectGizmo = true;
	/// <summary>
	/// World-space union of the active, created children's boxes and their own displayListRects.
	/// When there are no such children it is this display's own box.
	/// </summary>
	public Rect displayListRect = new Rect(0,0,0,0);		// auto generated sum of ALL childrens sizes in the displaylist see calculatedDisplayListRect()
	public bool mustDrawDisplayRectGizmo = true;
	public Vector3 displayListRectCenter = Vector3.zero;
	
	public Rect windowScreenSpaceRect = new Rect(0,0,1,1);	// see calculateScreenRect()
	public Rect windowViewportSpaceRect = new Rect(0,0,1,1);	// see calculateViewportRect()
	public Vector4 viewportSpaceVector = new Vector4(0,0,0,0);
	
	public bool hasClippingParent;
	public bool currentChildGizmoSetActive = true;
	
	public bool convertPositionToPercentageOfParent;
	
	/// <summary>
	/// Set by Invalidate and read by validateClipping against localPosition. Each bound is half the
	/// container plus half this display, so the display counts as off-screen only once it is fully
	/// outside.
	/// </summary>
	public float OffScreenLEFT;						// worldspace if this display is off the current screen
	public float OffScreenRIGHT;
	public float OffScreenTOP;
	public float OffScreenBOTTOM;

	public bool hasBeenCreated;

	/// <summary>
	/// Selects which point of the display sits at the computed position. CENTER adds no offset.
	/// </summary>
	public enum ObjectSpatialRegistration {CENTER,TOP_LEFT,TOP_RIGHT,BOTTOM_LEFT,BOTTOM_RIGHT, TOP_CENTER, BOTTOM_CENTER, LEFT_CENTER, RIGHT_CENTER};
	public ObjectSpatialRegistration objectSpatialRegistration = ObjectSpatialRegistration.TOP_LEFT;

	public enum ScreenSpatialRegistration {TOP_LEFT,TOP_RIGHT,BOTTOM_LEFT,BOTTOM_RIGHT};
	public ScreenSpatialRegistration screenSpatialRegistration;

	public bool hasLayoutUtility;
	public MELVIZOLayoutUtility layoutUtility;
	
	public bool hasMaskUtility;
	public MELVIZOMaskUtility maskUtility;

	public bool ignoreStartUpDeactivation;

	/// <summary>
	/// Sort key used through CompareTo when InvalidateDisplayLists rebuilds the list.
	/// </summary>
	public int displayListIndex;
	
	
	/**
	 * 
	 * binds the underlying unity architecture transform etc..
	 * NOTE always use transformCache on future !!
	 */
	public virtual void create() {
		// The transform and list are bound before anything else, and localPosition is reset so
		// Invalidate starts from the parent's origin.
		transformCache = transform;
		transformCache.localPosition = Vector3.zero;
		displayList = new List<MELVIZODisplay>();
		
		componentManager = FindObjectOfType(typeof(MELVIZOComponentManager)) as MELVIZOComponentManager;		
		
		// set all to be rendereing in orthographic view 
		gameObject.layer = LayerMask.NameToLayer("OrthographicRendered");
		
		hasBeenCreated = true;
	}
	
	
	/// <summary>
	/// Compares other to this, which gives descending order. InvalidateDisplayLists then reverses
	/// the list. For example, indices 1,3,2 sort to 3,2,1 and reverse to 1,2,3. List.Sort is
	/// unstable, so the order of equal indices is not fixed.
	/// </summary>
	public int CompareTo(MELVIZODisplay other) {
		return other.DisplayListIndex.CompareTo(DisplayListIndex);
	}
	
	public float DisplayListIndex {
		get {
			return displayListIndex;
		}
	}
	

	
	/**
	 * bulding stuff from code 
	 */
	public void AddChild (MELVIZODisplay child) {
		// Duplicates are ignored. This only links the lists: it neither reparents the transform
		// nor removes the child from any previous parent's displayList.
		if(!displayList.Contains(child)) {
			displayList.Add(child);
			child.parent = this;
			
			child.z = z - (1.0f);
		}
	}
	
	/// <summary>
	/// Only unlinks the child. The child's parent field is left pointing here.
	/// </summary>
	public void RemoveChild (MELVIZODisplay child) {
		if(displayList.Contains(child)) {
			displayList.Remove(child);
		}
	}
	
	/// <summary>
	/// Children are handled first and receive onlyChildren false, so every descendant toggles
	/// itself.
	/// </summary>
	public void SetActivation (bool makeActive, bool onlyChildren = false) {
		for(int i=0;i<displayList.Count;i++) {
			displayList[i].SetActivation(makeActive, false);
		}
		if(!onlyChildren) {
			// ignoreStartUpDeactivation skips exactly one activation call and then clears itself,
			// whichever way that call goes.
			if(ignoreStartUpDeactivation) {
				ignoreStartUpDeactivation = false;
			}else {
				gameObject.active = makeActive;
			}
		}
	}
	
	
	
	/// <summary>
	/// Only this factory calls create on the new child. It needs this display's transformCache, so
	/// this display must already be created.
	/// </summary>
	public MELVIZODisplay AddDisplay () {
		GameObject newGeometry = new GameObject("MELVIZODisplay");
		newGeometry.transform.parent = transformCache;
		newGeometry.transform.localPosition = Vector3.zero;
		MELVIZODisplay display = newGeometry.AddComponent<MELVIZODisplay>();
		display.create();
		AddChild(display);
		return display;
	}

	/// <summary>
	/// Unlike AddDisplay, this does not call create. The sprite stays uncreated until something
	/// else creates it, and until then calculatedDisplayListRect skips it.
	/// </summary>
	public MELVIZOSprite AddSprite () {
		GameObject newGeometry = new GameObject("MELVIZOSprite");
		newGeometry.transform.parent = transformCache;
		newGeometry.transform.localPosition = Vector3.zero;
		MELVIZOSprite sprite = newGeometry.AddComponent<MELVIZOSprite>();
		AddChild(sprite);
		return sprite;
	}

	
	public MELVIZOText AddText () {
		GameObject newGeometry = new GameObject("MELVIZOText");
		newGeometry.transform.parent = transformCache;
		newGeometry.transform.localPosition = Vector3.zero;	
		MELVIZOText textField = newGeometry.AddComponent<MELVIZOText>();
		AddChild(textField);
		return textField;
	}
	
	public MELVIZOTextInput AddTextInput () {
		GameObject newGeometry = new GameObject("MELVIZOTextInput");
		newGeometry.transform.parent = transformCache;
		newGeometry.transform.localPosition = Vector3.zero;	
		MELVIZOTextInput textField = newGeometry.AddComponent<MELVIZOTextInput>();
		AddChild(textField);
		return textField;
	}
	
	
	/// <summary>
	/// The collider's size is set on each Invalidate from width and height.
	/// </summary>
	public void AddCollider () {
		boxCollider = gameObject.AddComponent<BoxCollider>();
		hasCollider = true;
	}
	
	/// <summary>
	/// targetDisplay must be assigned before the utility's create runs.
	/// </summary>
	public void AddMaskUtility () {
		hasMaskUtility = true;
		maskUtility = gameObject.AddComponent<MELVIZOMaskUtility>();
		maskUtility.targetDisplay = this;
		maskUtility.create();
	}
	
	public void AddLayoutUtility () {
		hasLayoutUtility = true;
		layoutUtility = gameObject.AddComponent<MELVIZOLayoutUtility>();
		layoutUtility.targetDisplay = this;
	}
	
	/// <summary>
	/// Assumes a layout utility exists. DestroyImmediate removes it at once, which also works in
	/// edit mode.
	/// </summary>
	public void RemoveLayoutUtility () {
		layoutUtility.targetDisplay = null;
		DestroyImmediate(layoutUtility);
		hasLayoutUtility = false;
	}


	/**
	 * debug geometry helpers
	 */
	void OnDrawGizmosSelected () {
		// The hasBeenCreated guard matters because transformCache is null before create.
		if(hasBeenCreated) {
			if(mustDrawWindowRectGizmo) {
				Gizmos.color = Color.yellow;
				Gizmos.DrawWireCube(transformCache.position, new Vector3(width, height, 0.1f)); 
			}
			
			if(mustDrawDisplayRectGizmo) {
				Gizmos.color = Color.red;
				Gizmos.DrawWireCube(displayListRectCenter, new Vector3(displayListRect.width, displayListRect.height, 0.1f)); 
			}
		}
	}
	
	
	/// <summary>
	/// Changes only the descendants' flags, not this display's own gizmo flags, and records the
	/// choice in currentChildGizmoSetActive.
	/// </summary>
	public void ActivateChildGizmos (bool mustMakeActive) {
		currentChildGizmoSetActive = mustMakeActive;
		for(int i=0;i<displayList.Count;i++) {
			displayList[i].mustDrawWindowRectGizmo = mustMakeActive;
			displayList[i].mustDrawDisplayRectGizmo = mustMakeActive;
			displayList[i].ActivateChildGizmos(mustMakeActive);
		}
	}
	
	/// <summary>
	/// Projects the world-space bottom-left and top-right corners through the GUI camera.
	/// viewportSpaceVector holds (minX, minY, maxX, maxY). For example, bl (0.25,0.4) and tr
	/// (0.75,0.6) give a rect 0.5 wide and 0.2 high. It uses widthHalf and heightHalf as last set
	/// by Invalidate.
	/// </summary>
	public void calculateViewportRect () {
		Vector3 bl = transformCache.position;
		bl.z = 0;
		bl.x -= widthHalf;
		bl.y -= heightHalf;
		Vector3 blPoint = componentManager.cameraCache.GUICamera.WorldToViewportPoint(bl);		
		viewportSpaceVector.x = blPoint.x;
		windowViewportSpaceRect.x = blPoint.x;
		viewportSpaceVector.y = blPoint.y;
		windowViewportSpaceRect.y = blPoint.y;
		
		
		Vector3 tr = transformCache.position;
		tr.z = 0;
		tr.x += widthHalf;
		tr.y += heightHalf;
		Vector3 trPoint = componentManager.cameraCache.GUICamera.WorldToViewportPoint(tr);		  
		viewportSpaceVector.z = trPoint.x;
		viewportSpaceVector.w = trPoint.y;
		windowViewportSpaceRect.width = trPoint.x - windowViewportSpaceRect.x;
		windowViewportSpaceRect.height = trPoint.y - windowViewportSpaceRect.y;
	}
	
	
	/// <summary>
	/// Same corner projection as calculateViewportRect, but in screen pixels.
	/// </summary>
	public void calculateScreenRect () {
		Vector3 bl = transformCache.position;
		bl.z = 0;
		bl.x -= widthHalf;
		bl.y -= heightHalf;
		Vector3 blPoint = componentManager.cameraCache.GUICamera.WorldToScreenPoint(bl);
		windowScreenSpaceRect.x = blPoint.x;
		windowScreenSpaceRect.y = blPoint.y;
		
		Vector3 tr = transformCache.position;
		tr.z = 0;
		tr.x += widthHalf;
		tr.y += heightHalf;
		Vector3 trPoint = componentManager.cameraCache.GUICamera.WorldToScreenPoint(tr);		  
		windowScreenSpaceRect.width = trPoint.x - windowScreenSpaceRect.x;
		windowScreenSpaceRect.height = trPoint.y - windowScreenSpaceRect.y;
	}
	
	/***
	 * 
	 * calculate the bounds of ALL the childrens bounds.. 
	 */
	public void calculatedDisplayListRect () {
		float left = 0;
		float bottom = 0;
		float right = 0;
		float top = 0;
		Vector3 pos;
		
		int count = 0;
		
		for(int i=0;i<displayList.Count;i++) {
			// Uncreated children may have a null transformCache, and inactive children are left
			// out of the bounds.
			if(!displayList[i].hasBeenCreated) {
				continue;
			}
			
			if(!displayList[i].gameObject.active) {
				continue;
			}
			
			
			pos = displayList[i].transformCache.position;
					
			// The first counted child seeds the bounds in the else branch, so the zero starting
			// values never leak in.
			if(count > 0) {
				left = Mathf.Min(left, pos.x - (displayList[i].widthHalf));
				left = Mathf.Min(left, displayList[i].displayListRect.x);
				
				right = Mathf.Max(right, pos.x + displayList[i].widthHalf);
				right = Mathf.Max(right, displayList[i].displayListRect.x + displayList[i].displayListRect.width);
				
				bottom = Mathf.Min(bottom, pos.y - (displayList[i].heightHalf));
				bottom = Mathf.Min(bottom, displayList[i].displayListRect.y);
				
				
				top = Mathf.Max(top, pos.y + (displayList[i].heightHalf));
				top = Mathf.Max(top, displayList[i].displayListRect.y + displayList[i].displayListRect.height);

			} else {
				// note in order to do the rectangle area we need all the sub childrens rectangle area too
				left = pos.x - displayList[i].widthHalf;
				left = Mathf.Min(left, displayList[i].displayListRect.x);
				
				right = pos.x + displayList[i].widthHalf;
				right = Mathf.Max(right, displayList[i].displayListRect.x + displayList[i].displayListRect.width);
				
				
				bottom = pos.y - displayList[i].heightHalf;
				bottom = Mathf.Min(bottom, displayList[i].displayListRect.y);
				
				top = pos.y + (displayList[i].heightHalf);
				top = Mathf.Max(top, displayList[i].displayListRect.y + displayList[i].displayListRect.height);				
			}
			count++;
		}
		 
		
		// if there are childrens minus the transformCache.position of this root class
		if(count != 0) { 
			displayListRect.x = left;
			displayListRect.y = bottom;
			displayListRect.width = Mathf.Abs(right - left);
			displayListRect.height = Mathf.Abs(top - bottom);
			displayListRectCenter.x = (left + displayListRect.width / 2);
			displayListRectCenter.y = (bottom + displayListRect.height / 2);
			// The centre's x and y are world coordinates, but z is this display's local z.
			displayListRectCenter.z = transformCache.localPosition.z;
		} else {

			// With no counted children, the bounds are this display's own box centred on its world
			// position.
			displayListRectCenter = transformCache.position;		
			displayListRect.width = width;
			displayListRect.height = height;
			displayListRect.x = displayListRectCenter.x - width/2;
			displayListRect.y = displayListRectCenter.y - height/2;
		} 
		 
	}
	
	/**
	 * 
	 * assaigns the children rect bounds to the parent display window
	 */
	public void SetSizeWindowRectToDisplayListRect () {
		// Only updates windowRect. The new size shows after the next Invalidate.
		setDimensions(displayListRect.width, displayListRect.height);
	}
	
	public void setDimensions (float widthUpdate, float heightUpdate) {
		windowRect.width = widthUpdate;
		windowRect.height = heightUpdate;
	}
	
	/// <summary>
	/// Divides by the scale that Invalidate will multiply by, so the final width equals the
	/// argument. For example, scaleFromHeight 2 and 100 store 50, and Invalidate then gives width
	/// 100.
	/// </summary>
	public void setDimensionPreMultiplied (float widthUpdate, float heightUpdate) {
		if(useScalingFromHeight) {
			windowRect.width = widthUpdate / componentManager.scaleFromHeight;
			windowRect.height = heightUpdate / componentManager.scaleFromHeight;
		}else if (useScalingFromWidth) {
			windowRect.width = widthUpdate / componentManager.scaleFromWidth;
			windowRect.height = heightUpdate / componentManager.scaleFromWidth;
		} else {
			windowRect.width = widthUpdate;
			windowRect.height = heightUpdate;
		}
	}




	/// <summary>
	/// Only updates windowRect. The position moves after the next Invalidate.
	/// </summary>
	public void setPosition (float XUpdate, float YUpdate) {
		windowRect.x = XUpdate;
		windowRect.y = YUpdate;
	}

	/// <summary>
	/// Sets the same clipping parent on the whole subtree. Invalidate then uses that parent's half
	/// sizes for the off-screen bounds.
	/// </summary>
	public void setClippingParent (MELVIZODisplay clippingParentRef) {
		clippingParent = clippingParentRef;
		hasClippingParent = true;
		for(int i=0;i<displayList.Count;i++) {
			displayList[i].setClippingParent(clippingParentRef);
		}
	}
	
	/// <summary>
	/// Unlike setClippingParent, this leaves this display's own clipping state unchanged.
	/// </summary>
	public void ApplyClippingToChildren (MELVIZODisplay clippingParentRef) {
		for(int i=0;i<displayList.Count;i++) {
			displayList[i].setClippingParent(clippingParentRef);
		}
	}
	
	
	/// <summary>
	/// Rebuilds from the direct transform children. A child object without a MELVIZODisplay is
	/// skipped, along with everything under it. AddChild resets each child's parent and z. Sort and
	/// then Reverse leave the list in ascending displayListIndex order.
	/// </summary>
	public void InvalidateDisplayLists (){
		displayList.Clear();
		foreach (Transform o in transformCache) {
			MELVIZODisplay typecastMELVIZODisplay = o.gameObject.GetComponent<MELVIZODisplay>();
			if(typecastMELVIZODisplay != null) {
				AddChild(typecastMELVIZODisplay);
				typecastMELVIZODisplay.InvalidateDisplayLists();
			}
		}	
		displayList.Sort();
		displayList.Reverse();
	}
	
	/// <summary>
	/// Searches depth-first and returns the first uncreated display, or null if there is none. A
	/// created child's whole subtree is searched before its later siblings.
	/// </summary>
	public MELVIZODisplay FindUncreatedComponents() {
		MELVIZODisplay tf = null;
		for(int i=0;i<displayList.Count;i++) {
			if(!displayList[i].hasBeenCreated) {
				tf = displayList[i];
				break;
			}
				tf = displayList[i].FindUncreatedComponents();
				if(tf != null) {
					break;
				}
		}
		return tf;
	}
	
	/// <summary>
	/// localPosition is relative to the parent, so the bounds from Invalidate are in the parent's
	/// space. The display stays active only when strictly inside all four bounds.
	/// </summary>
	public void validateClipping () {
		Vector3 local = transformCache.localPosition;
		
		if(local.x <= OffScreenLEFT) {
			gameObject.active = false;
			return;
		}
		
		if(local.x >= OffScreenRIGHT) {
			gameObject.active = false;
			return;
		}
		
		
		if(local.y <= OffScreenBOTTOM) {
			gameObject.active = false;
			return;
		}
		
		if(local.y >= OffScreenTOP) {
			gameObject.active = false;
			return;
		}
		
		gameObject.active = true;
	}
	
	/// <summary>
	/// Walks the whole subtree, adding each atlasable sprite to the manager's list on every call.
	/// </summary>
	public void RegisterSpriteForAtlas () {
		if(this is MELVIZOSprite) {
			MELVIZOSprite localSprite = this as MELVIZOSprite;
			if(localSprite.canBeAtlased) { // setting of the individual sprite
				componentManager.spritesList.Add(localSprite); // reference the sprite in the atlas log
			}
		}
		
		// iterate all the other sprites in the displaylist, 
		int len = displayList.Count;
		for(int i=0;i<len;i++) {
			displayList[i].RegisterSpriteForAtlas();		
		}
	}	
	
	public virtual void Invalidate() {
		// Height wins when both scaling flags are set.
		if(useScalingFromWidth && useScalingFromHeight) {
			Debug.Log("WARNING FOUND BOTH 'useScalingFromWidth' and 'useScalingFromHeight' are true - height will be forced ");
			useScalingFromWidth = false;
		}
		
		if(parent != null) { // if you are flood off the screen everything matches the parent width and height
			

			if(useFloodScreen) {
				windowRect.width = parent.width;
				windowRect.height = parent.height;
				windowRect.x = 0;
				windowRect.y = 0;
				objectSpatialRegistration = ObjectSpatialRegistration.TOP_LEFT;
				screenSpatialRegistration = ScreenSpatialRegistration.TOP_LEFT;
				useScalingFromHeight = false;
				useScalingFromWidth = false;
			}
			
			// The parent's size is current here because the parent invalidates itself before its
			// children.
			screenWidthHalf = parent.width / 2; // always has a half value based on parent container
			screenHeightHalf = parent.height / 2;
			
		}else{
			screenWidthHalf = Screen.width / 2; // always has a half value based on parent container
			screenHeightHalf = Screen.height / 2;
		}
		
		
		// now based on settings correct the setting of the pos and width
		if(useScalingFromHeight) {
			width = windowRect.width * componentManager.scaleFromHeight; 
			height = windowRect.height * componentManager.scaleFromHeight;
			x = windowRect.x * componentManager.scaleFromHeight;
			y = windowRect.y * componentManager.scaleFromHeight;
			
		}else if(useScalingFromWidth) {
			width = windowRect.width * componentManager.scaleFromWidth; 
			height = windowRect.height * componentManager.scaleFromWidth;
			x = windowRect.x * componentManager.scaleFromWidth;
			y = windowRect.y * componentManager.scaleFromWidth;
		}else{ // must always be scaling else it wont fit the screen
			width = windowRect.width; 
			height = windowRect.height;
			x = windowRect.x;
			y = windowRect.y;
		}
		
		// Overrides the scaled position: windowRect.x and y become fractions of the container. For
		// example, 0.5 with a parent 400 wide gives x = 200, with no scale factor applied.
		if(convertPositionToPercentageOfParent) {
			x = windowRect.x * (screenWidthHalf*2);
			y = windowRect.y * (screenHeightHalf*2);
		}
		
		widthHalf = width / 2;
		heightHalf = height / 2;

		float objectSpatialRegistrationRegX = 0;
		float objectSpatialRegistrationRegY = 0;


		OffScreenLEFT = -screenWidthHalf - widthHalf; 
		OffScreenRIGHT = screenWidthHalf + widthHalf; 
		OffScreenTOP = screenHeightHalf + heightHalf;
		OffScreenBOTTOM = -screenHeightHalf - heightHalf;		
		if(hasClippingParent) {
			OffScreenLEFT = -clippingParent.screenWidthHalf - widthHalf; 
			OffScreenRIGHT = clippingParent.screenWidthHalf + widthHalf; 
			OffScreenTOP = clippingParent.screenHeightHalf + heightHalf;
			OffScreenBOTTOM = -clippingParent.screenHeightHalf - heightHalf;					
		}
		
		
		// transformCache.position is the display's centre. These offsets move the chosen point
		// onto the target. For TOP_LEFT the centre shifts right by widthHalf and down by
		// heightHalf.
		switch(objectSpatialRegistration) {
			case ObjectSpatialRegistration.TOP_LEFT:
				objectSpatialRegistrationRegX = widthHalf;
				objectSpatialRegistrationRegY = -heightHalf;
			break;
			case ObjectSpatialRegistration.TOP_RIGHT:
				objectSpatialRegistrationRegX = -widthHalf;
				objectSpatialRegistrationRegY = -heightHalf;
			break;

			case ObjectSpatialRegistration.BOTTOM_LEFT:
				objectSpatialRegistrationRegX = widthHalf;
				objectSpatialRegistrationRegY = heightHalf;
			break;
			
			case ObjectSpatialRegistration.LEFT_CENTER:
				objectSpatialRegistrationRegX = widthHalf;
			break;
			
			case ObjectSpatialRegistration.RIGHT_CENTER:
				objectSpatialRegistrationRegX = -widthHalf;
			break;			
			
			case ObjectSpatialRegistration.BOTTOM_RIGHT:
				objectSpatialRegistrationRegX = -widthHalf;
				objectSpatialRegistrationRegY = heightHalf;
			break;
			
			case ObjectSpatialRegistration.TOP_CENTER:
				objectSpatialRegistrationRegY = -heightHalf;
			break;		
			
			case ObjectSpatialRegistration.BOTTOM_CENTER:
				objectSpatialRegistrationRegY = heightHalf;
			break;				
		}

		float screenPointSpatialRegistrationRegX = 0;
		float screenPointSpatialRegistrationRegY = 0;
		float screenPointSpatialRegistrationRegXMultiplier = 1;
		float screenPointSpatialRegistrationRegYMultiplier = 1;
		// Picks the container corner used as origin. The multipliers flip direction, so x counts
		// inward from the right edge and y upward from the bottom.
		switch(screenSpatialRegistration) {
			case ScreenSpatialRegistration.TOP_LEFT:
				screenPointSpatialRegistrationRegY = screenHeightHalf;
				screenPointSpatialRegistrationRegX = -screenWidthHalf;
			break;
			case ScreenSpatialRegistration.TOP_RIGHT:
				screenPointSpatialRegistrationRegY = screenHeightHalf;
				screenPointSpatialRegistrationRegX = screenWidthHalf;
				screenPointSpatialRegistrationRegXMultiplier = -1;
			break;
			case ScreenSpatialRegistration.BOTTOM_LEFT:
				screenPointSpatialRegistrationRegX = -screenWidthHalf;
				screenPointSpatialRegistrationRegY = -screenHeightHalf;
				screenPointSpatialRegistrationRegYMultiplier = -1; 
			break;
			case ScreenSpatialRegistration.BOTTOM_RIGHT:
				screenPointSpatialRegistrationRegX = screenWidthHalf;
				screenPointSpatialRegistrationRegXMultiplier = -1;
				screenPointSpatialRegistrationRegY = -screenHeightHalf;
				screenPointSpatialRegistrationRegYMultiplier = -1; 
			break;
		}

		

		// Example: parent 400×300 (halves 200,150), both registrations TOP_LEFT, a 20×20 display
		// and x=10, y=30. X = -200+10+10 = -180 and Y = 150-30-10 = 110. Values are rounded to
		// whole units, and the existing z is kept.
		transformCache.localPosition = new Vector3(Mathf.Round(screenPointSpatialRegistrationRegX + (x*screenPointSpatialRegistrationRegXMultiplier) + objectSpatialRegistrationRegX), Mathf.Round(screenPointSpatialRegistrationRegY - (y*screenPointSpatialRegistrationRegYMultiplier) + objectSpatialRegistrationRegY), transformCache.localPosition.z); 
		
		// Runs before the children's Invalidate, so positions set through setPosition take effect
		// in this same pass.
		if(hasLayoutUtility) {
			layoutUtility.Invalidate();
		}
		
		for(int i=0;i<displayList.Count;i++) {
			displayList[i].Invalidate();
		}
		
		
		/**
		 * IMPORTANT TO BE CALLED AFTERVALIDATE FUNCTIONS OF THIS PARENT AND CHILD OBJECTS ABOVE..
		 */
		calculatedDisplayListRect();	
		
		
		// set the collider size if it exists
		if(hasCollider) {
			// The collider depth is 0, so only x and y extents change.
			Vector3 colliderSizeUpdate = new Vector3(width, height, 0);
			boxCollider.size = colliderSizeUpdate;
		}
		
		if(hasMaskUtility) {
			maskUtility.Invalidate();
		}
	}
	
	
	
	/// <summary>
	/// Delegates to the manager, which owns the full refresh.
	/// </summary>
	public void invalidateAll () {
		componentManager.Invalidate();
	}

	public void OnDestroy () {
		// Keeps the parent's displayList from holding a destroyed display.
		if(parent != null) {
			parent.RemoveChild(this);
		}
	}
}
