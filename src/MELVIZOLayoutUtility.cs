/**
 * 
 * LayoutUtility for laying out the incoming containers eg menus etc.. 
 * VBOX, HBOX, GridBox..
 * 
 * all convert dynamically at runtime..
 * 
 * IMPORTANT NOTE :  CURRENTLY WORKING FROM THE TOP LEFT CORNER OF THE CONTAINING MELVIZO DISPLAY ONLY :)
 * 
 * 
 */

/**
 * Obtain useful utility tyoe from Unity framework code
 */
using UnityEngine;

public class MELVIZOLayoutUtility : MonoBehaviour {
	
	public MELVIZODisplay targetDisplay;	// the display to be laid out
	public float spacerY; 				// consider *2 if there are two children holding items etc..
	public float spacerX; 				// consider *2 if there are two children holding items etc..
	public LayoutType layoutType = LayoutType.VERTICAL; 
	
	public int modulo = 9999;
	
	public enum LayoutType {HORIZONTAL,VERTICAL};

	public void Invalidate () {
		// iterate the displays and convert into the type of .. hmm, something nice like links etc..
		
		int displayListLength = targetDisplay.displayList.Count;
		if(displayListLength == 0) {
			return;
		}
		
		float accumPosX = 0f;
		float accumPosY = 0f;
		float accumHeights = 0f;
		float accumWidth = 0f;
		float compWidth;
		
		int colIndex =0;
		int rowIndex =0;
		int validComponentCount=0;
		int masterIndex=0;
		
		if(layoutType == LayoutType.VERTICAL) {
			for(rowIndex=0;rowIndex<displayListLength;rowIndex++) {
				if(!targetDisplay.displayList[rowIndex].gameObject.active) {continue;} // on active displays 
				if(colIndex == 0) {
					targetDisplay.displayList[rowIndex].setPosition(0, 0); 
				}
				
				MELVIZODisplay target = targetDisplay.displayList[rowIndex];
				target.objectSpatialRegistration = MELVIZODisplay.ObjectSpatialRegistration.TOP_LEFT;
				target.screenSpatialRegistration = MELVIZODisplay.ScreenSpatialRegistration.TOP_LEFT;
				compWidth = target.windowRect.width;
				if(colIndex > 0) {
					MELVIZODisplay previousTarget = targetDisplay.displayList[masterIndex - 1];
					accumHeights = previousTarget.windowRect.y + previousTarget.windowRect.height;  
					accumWidth = Mathf.Max (accumWidth, previousTarget.windowRect.width);  
				} else {
					accumWidth = target.windowRect.width;
				}
				
				if(masterIndex != 0) {
					if((validComponentCount % modulo) == 0) {						
						accumPosX += accumWidth + (spacerX);
						colIndex = 0;
						accumHeights = 0;
						accumWidth = 0;
					}
					
					if(colIndex >0) {
						target.setPosition(accumPosX, accumHeights+spacerY);
					}else {
						target.setPosition(accumPosX, accumHeights);
					}
				}
				
				colIndex++;
				
				masterIndex = rowIndex;
				masterIndex++;
				validComponentCount++;
			}
		}
		
		
		if(layoutType == LayoutType.HORIZONTAL) {
			for(colIndex=0;colIndex<displayListLength;colIndex++) {
				if(!targetDisplay.displayList[colIndex].gameObject.active) {continue;} // on active displays 
				if(rowIndex == 0) {
					targetDisplay.displayList[colIndex].setPosition(0, 0); 
				}
				
				MELVIZODisplay target = targetDisplay.displayList[colIndex];
				target.objectSpatialRegistration = MELVIZODisplay.ObjectSpatialRegistration.TOP_LEFT;
				target.screenSpatialRegistration = MELVIZODisplay.ScreenSpatialRegistration.TOP_LEFT;
				compWidth = target.windowRect.width;
				accumHeights= target.windowRect.height;
				if(rowIndex > 0) {
					MELVIZODisplay previousTarget = targetDisplay.displayList[masterIndex - 1];
					accumPosX = previousTarget.windowRect.x + previousTarget.windowRect.width;  
					accumWidth = Mathf.Max (accumWidth, previousTarget.windowRect.height);  
				} else {
					accumWidth = target.windowRect.height;
				}
				
				if(masterIndex != 0) {
					if((validComponentCount % modulo) == 0) {						
						accumPosY += accumWidth + (spacerY);
						rowIndex = 0;
						accumPosX = 0;
						accumWidth = 0;
					}
					
					if(rowIndex >0) {
						target.setPosition(accumPosX + spacerX, accumPosY);
					}else {
						target.setPosition(accumPosX, accumPosY);
					}
				}
				
				rowIndex++;
				
				masterIndex = colIndex;
				masterIndex++;
				validComponentCount++;
			}
		}
	}
}
