/*
 * Steps a score multiplier each time the ball passes the ramp trigger, lighting one indicator per
 * step and showing the new value on the DMD. The multiplier resets on each new game and each new
 * ball.
 */
using UnityEngine;

public class MultiplierRampController : MonoBehaviour
{
    public TableLightEmittingItem[] MultiplierLights = new TableLightEmittingItem[]{};
	private TableLightEmittingItem currentLight;
	private ApplicationDataDTO DTO;
	private EventForGame gameEvent = new EventForGame();
	/// <summary>
	/// -1 means no step has been taken; the first trigger makes it 0, which selects the first light
	/// and sets the multiplier to 2.
	/// </summary>
	private int MultiplierIndex = -1;
	
	
	private void Start()
	{
		DTO = ApplicationFactory.DTO;
		gameEvent.data_string_1 = "Multiplier";
		EventManager.gameEvent += OnGameEvent;
	}

	private void OnDestroy()
	{
		EventManager.gameEvent -= OnGameEvent;
	}

	public void OnGameEvent(EventForGame eventFromGame)
	{
		switch (eventFromGame.eventType)
		{
			case Constants.GameEvents.BALL_READY:
			case Constants.GameEvents.NEW_GAME:
				Reset();
				break;
		}
	}
	
	void OnTriggerEnter()
	{
		//track stats
		gameEvent.eventType = Constants.GameEvents.WISHINGWELL_RAMP_TRIGGER;
		EventManager.dispatchGameEvent(gameEvent);

		//send special Multiplier Event if ball has maxed it out
		MultiplierIndex ++;
		// Fires once, on the fourth pass (index 3). Later passes keep counting but stop changing
		// the lights and the multiplier once the index runs past the array.
		if(MultiplierIndex == 3)
		{
			gameEvent.eventType = Constants.GameEvents.MULTIPLIER_MAXED;
			EventManager.dispatchGameEvent(gameEvent);
		}

		//update the indicator lights and send an event to the DMD
		if (MultiplierIndex < MultiplierLights.Length)
		{
			if (currentLight != null)
			{
				currentLight.Highlight(false);
			}
			currentLight = MultiplierLights[MultiplierIndex];
			currentLight.Highlight(true);
			// Indices 0 to 3 give x2, x4, x6 and x8.
			DTO.multiplierCurrent = (MultiplierIndex + 1) * 2;
            
			gameEvent.eventType = Constants.GameEvents.DMD_TWOLINE_TEXT;
			gameEvent.data_string_2 = "x" + DTO.multiplierCurrent;
			EventManager.dispatchGameEvent(gameEvent);
		} 
	}
	public void Reset()
	{
		if (currentLight != null)
		{
			currentLight.Highlight(false);
		}
		currentLight = null;
		MultiplierIndex = -1;
		DTO.multiplierCurrent = 1;
	}
}
