using UnityEngine;

//DISPATCHER AND HANDLER FOR ALL EVENTS ACROSS GAME
public class EventManager : ScriptableObject
{
	public delegate void GameEventHandler(EventForGame eventToDispatch);
	public static event GameEventHandler gameEvent;

	public static void dispatchGameEvent(EventForGame eventToDispatch){
		if(gameEvent != null){
			gameEvent(eventToDispatch);
		}
	}

}
