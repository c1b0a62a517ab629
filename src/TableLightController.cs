/*
 * Runs light patterns over every TableLightEmittingItem in the scene. Build gathers and sorts them
 * once and subscribes to game events. Most events cancel any running InvokeRepeating pattern and
 * start another: a forward chase for the intro and ball-ready, group flashing for multiball and
 * jackpot, and one backward pass for mission start and complete. RESET_TABLE turns every light
 * off, and PLAY lets each light restore its own highlight. The stepping methods share
 * lightItemsIndex, loopCountCurrent and loopCountMax, where a maximum of 0 means the pattern
 * repeats until cancelled.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableLightController : MonoBehaviour {

	private List<TableLightEmittingItem> lightItems = new List<TableLightEmittingItem>();
	private int lightItemsIndex = 0;
	
	private int loopCountMax = 0;
	private int loopCountCurrent = 0;
	
	private int ModoIndexCurrent = 0;
	private int ModoIndexMax = 5;
	
	public void Build()
	{
		TableLightEmittingItem[] items = (TableLightEmittingItem[])FindObjectsOfType(typeof(TableLightEmittingItem));
		
		foreach(TableLightEmittingItem item in items){
			lightItems.Add(item);
		}
		items = null;
		
		// Sort uses the items' own comparison, and that order is the path every chase follows.
		lightItems.Sort();
		
		// Subscribed here rather than in Start, so no pattern runs until Build has been called.
		EventManager.gameEvent += OnGameEvent;
	}

	void OnDestroy()
	{
		EventManager.gameEvent -= OnGameEvent;
	}
	
	public void OnGameEvent( EventForGame eventFormGame )
	{
		// ready mode
		if ( eventFormGame.eventType == Constants.GameEvents.RESET_TABLE ){
			ResetHighlights();
		}
		// intro mode
		if ( eventFormGame.eventType == Constants.GameEvents.GAME_INTRO ){
			lightItemsIndex = 0;
			loopCountMax = 0;
			// The chase starts at once and steps every 0.05 seconds. With loopCountMax 0 it never
			// stops by itself, so only a later event's CancelInvoke ends it.
			InvokeRepeating("BlickNextLight", 0, 0.05f);
		}
		
		// ready mode
		if ( eventFormGame.eventType == Constants.GameEvents.BALL_READY ){
			CancelInvoke();
			lightItemsIndex = 0;
			loopCountMax = 0;
			InvokeRepeating("BlickNextLight", 0, 0.05f);
		}
		
		// ready mode
		if ( eventFormGame.eventType == Constants.GameEvents.PLAY ){
			CancelInvoke();
			ValidateCurrentHighlights();
		}
		
		// mulitball mode
		if ( eventFormGame.eventType == Constants.GameEvents.MULTI_BALL_STARTED ){
			CancelInvoke();
			loopCountMax = 20;
			loopCountCurrent = 0;
			ModoIndexCurrent = 0;
			// Example: 20 loops of six steps at 0.1 seconds run for about 12 seconds before the
			// lights return to normal, while the jackpot's 5 loops take about 3 seconds.
			InvokeRepeating("BlickInGroupsModo", 0, 0.1f);
		}
		// jackpot win mode
		if ( eventFormGame.eventType == Constants.GameEvents.DMD_JACKPOT ){
			CancelInvoke();
			loopCountMax = 5;
			loopCountCurrent = 0;
			ModoIndexCurrent = 0;
			InvokeRepeating("BlickInGroupsModo", 0, 0.1f);
		}
		
		// mission start mode
		if ( eventFormGame.eventType == Constants.GameEvents.MISSION_MODE_TRIGGER ){
			CancelInvoke();
			loopCountMax = 1;
			loopCountCurrent = 0;
			// The pass starts at the last light and walks backward through the list once.
			lightItemsIndex = lightItems.Count-1;
			InvokeRepeating("BlinkPreviousLight", 0, 0.05f);
		}
		
		// mission complete mode
		if ( eventFormGame.eventType == Constants.GameEvents.MISSION_COMPLETE ){
			CancelInvoke();
			loopCountMax = 1;
			loopCountCurrent = 0;
			lightItemsIndex = lightItems.Count-1;
			InvokeRepeating("BlinkPreviousLight", 0, 0.05f);
		}
	}
	
	public void BlinkPreviousLight()
	{
		lightItems[ lightItemsIndex ].Blick(1.4f);
		
		lightItemsIndex--;
		if ( lightItemsIndex < 0 ){
			lightItemsIndex = lightItems.Count-1;
			
			// loop control , 0 means just keep going .Affect of game controller
			if ( loopCountMax > 0 ){
				loopCountCurrent++;
				if ( loopCountCurrent >= loopCountMax ){
					// After the last required pass, the pattern stops and each light goes back to
					// its own highlight state.
					CancelInvoke();
					ValidateCurrentHighlights();
				}
			}
		}
		
	}
	
	
	
	public void BlickNextLight()
	{
		lightItems[ lightItemsIndex ].Blick(1);
		
		lightItemsIndex++;
		if ( lightItemsIndex == lightItems.Count ){
			lightItemsIndex = 0;
			
			// loop control , 0 means just keep going .Affect of game controller
			if ( loopCountMax > 0 ){
				loopCountCurrent++;
				if ( loopCountCurrent >= loopCountMax ){
					CancelInvoke();
					ValidateCurrentHighlights();
				}
			}
		}
		
	}
	
	// call when needing to return to normal standard mode
	public void ValidateCurrentHighlights()
	{
		int loopCount = lightItems.Count;
		for ( int i =0; i < loopCount; i++ ){
			lightItems[ i ].ValidateCurrentHighlight();
		}
	}
	
	public void ResetHighlights()
	{
		int loopCount = lightItems.Count;
		for ( int i =0; i < loopCount; i++ ){
			lightItems[ i ].Highlight( false );
		}
	}
	
	//Modo means li 0,5,10. li:1,6,11. li:2,7,12 in synch var flashing
	public void BlickInGroupsModo()
	{
		int currentIndex = ModoIndexCurrent;
		
		// blick from each group synch with ModoIndexCurrent
		for(int gcount = 0; gcount < lightItems.Count; gcount++ ){
			// Lights are five apart from ModoIndexCurrent onward, and indexes past the end are
			// skipped; with 13 lights and ModoIndexCurrent 2, lights 2, 7 and 12 blink.
			if ( currentIndex < lightItems.Count ){
				lightItems[ currentIndex ].Blick(1f);
			}
			currentIndex += ModoIndexMax;
		}
		
		
		ModoIndexCurrent++;
		// ModoIndexCurrent runs from 0 through 5 before wrapping, so each loop is six steps.
		if ( ModoIndexCurrent > ModoIndexMax ){
			ModoIndexCurrent = 0;
			
			// loop control , 0 means just keep going .Affect of game controller
			if ( loopCountMax > 0 ){
				loopCountCurrent++;
				if ( loopCountCurrent >= loopCountMax ){
					CancelInvoke();
					ValidateCurrentHighlights();
				}
			}
		}
	}
}
