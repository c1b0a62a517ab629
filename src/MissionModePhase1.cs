/*
 * Entry state of the mission chain. It disables the controller in begin, and its first update
 * moves straight to MissionModePhase2.
 */
using UnityEngine;

public class MissionModePhase1 : SKState<MissionModesController>
{

	 public override void begin()
	{
		_machine.context.enabled = false;
	}
	
	public override void OnGameEvent(EventForGame eventFromGame)
	{
	}

	public override void update()
	{
	
		_machine.changeState<MissionModePhase2>();
	}

	public override void end()
	{
	
	}
}
