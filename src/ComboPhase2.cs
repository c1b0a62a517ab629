/// <summary>
/// Second combo step: lights light2 while active. On TREASURE_CHEST_1 it awards 20000 through the
/// controller and advances to ComboPhase3, and end turns the lamp off.
/// </summary>
public class ComboPhase2 : SKState<ComboController>
{
	private int scoreingValue = 20000;
	
	public override void begin()
	{
		_machine.context.light2.Highlight( true );
	}
	
	public override void OnGameEvent(EventForGame eventFromGame)
	{
		// cascade events to game controller - eventFromGame.eventType
		
		if ( eventFromGame.eventType ==  Constants.GameEvents.TREASURE_CHEST_1 ){
			_machine.context.ComboAchieved( scoreingValue );
			_machine.changeState<ComboPhase3>();
		}
	}
	
	public override void end()
	{
		_machine.context.light2.Highlight( false );
	}	
}
