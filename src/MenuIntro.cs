/*
 * Start-screen menu state: the start button is visible while it is active, and
 * MENU_MINI_INTRO_SHOW moves the machine to MenuHide.
 */
using UnityEngine;

public class MenuIntro : SKState<MenuManager>
{
	public override void begin()
	{
		_machine.context.startButton.SetActivation(true,false);
	}
	
	public override void OnGameEvent(EventForGame gameEvent)
	{

            if (gameEvent.eventType == Constants.GameEvents.MENU_MINI_INTRO_SHOW)
            {
                _machine.changeState<MenuHide>();
            }

	}
	
	public override void end()
	{
		_machine.context.startButton.SetActivation(false,false);
	}
}
