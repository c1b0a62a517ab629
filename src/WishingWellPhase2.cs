/*
 * Second wishing-well award: each update scores 200000 times the multiplier, shows the amount,
 * grants a shoot-again and counts a lock. After the second update it advances to phase three.
 */
using UnityEngine;

public class WishingWellPhase2 : SKState<WishingWellController>
{
	private int ballLockCount;
	private ApplicationDataDTO DTO;
	private EventForGame gameEvent = new EventForGame();
	private int scoringValue = 200000;
	private int ballLockCountMax = 2;
	
	public WishingWellPhase2()
	{
	}
	
	public override void begin()
	{
		gameEvent.data_string_1 = "MINI JACKPOT";
		// Resetting the count here means every visit to this phase needs two fresh updates.
		ballLockCount = 0;
		_machine.context.lightPhase2.Highlight(true);
	}
	public override void OnGameEvent(EventForGame eventFromGame)
	{
	}
	public override void update()
	{
		ballLockCount++;
		DTO = ApplicationFactory.DTO;
		DTO.scoreCurrent += scoringValue*DTO.multiplierCurrent;
		gameEvent.eventType = Constants.GameEvents.DMD_TWOLINE_TEXT;
		gameEvent.data_string_2 = string.Empty + scoringValue*DTO.multiplierCurrent;
		EventManager.dispatchGameEvent(gameEvent);
		gameEvent.eventType = Constants.GameEvents.SHOOT_AGAIN;
		gameEvent.gameObjectReference = _machine.context.collisionReference;
		EventManager.dispatchGameEvent(gameEvent);
		// An equality check: count 1 stays in this phase and count 2 switches state, and the reset
		// in begin stops the count from passing 2.
		if(ballLockCount == ballLockCountMax)
		{
			_machine.changeState<WishingWellPhase3>();
		}
	}
	public override void end()
	{
		_machine.context.lightPhase2.Highlight(false);
	}
}
