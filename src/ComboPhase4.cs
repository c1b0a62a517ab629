/// <summary>
/// Last combo step: with light4 lit, a LIGHTHOUSE_TRIGGER event awards 40000 and dispatches
/// COMBO_KING through the reused gameEvent. It then returns the chain to ComboPhase1, and end turns
/// light4 off.
/// </summary>
public class ComboPhase4 : SKState<ComboController>
{
	private int scoreingValue = 40000;
	private EventForGame gameEvent = new EventForGame();
	
	public override void begin()
	{
		_machine.context.light4.Highlight( true );
	}
	
	public override void OnGameEvent(EventForGame eventFromGame)
	{
		// cascade events to game controller - eventFromGame.eventType
		
		if ( eventFromGame.eventType ==  Constants.GameEvents.LIGHTHOUSE_TRIGGER ){
			_machine.context.ComboAchieved( scoreingValue );

			gameEvent.eventType = Constants.GameEvents.COMBO_KING;
			EventManager.dispatchGameEvent( gameEvent );
			
			_machine.changeState<ComboPhase1>();
		}
	}
	
	public override void end()
	{
		_machine.context.light4.Highlight( false );
	}
}
