/// <summary>
/// Third combo step: lights light3 while active. A WISHINGWELL_RAMP_TRIGGER event awards 30000
/// through the controller and advances to ComboPhase4, and end turns the lamp off.
/// </summary>
public class ComboPhase3 : SKState<ComboController>
{
	private int scoreingValue = 30000;
	
	public override void begin()
	{
		_machine.context.light3.Highlight( true );
	}
	
	public override void OnGameEvent(EventForGame eventFromGame)
	{
		
		// cascade events to game controller - eventFromGame.eventType
		
		if ( eventFromGame.eventType ==  Constants.GameEvents.WISHINGWELL_RAMP_TRIGGER ){
			_machine.context.ComboAchieved( scoreingValue );
			_machine.changeState<ComboPhase4>();
		}
	}
	
	public override void end()
	{
		_machine.context.light3.Highlight( false );
	}
}
