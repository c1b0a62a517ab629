/*
 * Shows the table guide panel together with the blinking previous arrow, and hides the panel in
 * end. A previous event pops back to the state below this one, while a hide event switches to
 * MenuHide.
 */
using UnityEngine;
public class MenuTableGuide : SKState<MenuManager>
{

	public override void begin()
	{      
	   _machine.context.tableGuideMenu.SetActivation(true);	
	   _machine.context.previousButton.SetActivation(true);
	  _machine.context.BlinkPreviousArrow();
	   _machine.context.tableGuideMenu.Invalidate();
	}

	public override void OnGameEvent(EventForGame gameEvent)
	{
		if(gameEvent.eventType == Constants.GameEvents.MENU_HIDE)
		{
		   _machine.changeState<MenuHide>();
		}
		if(gameEvent.eventType == Constants.GameEvents.MENU_PREVIOUS)
		{
		   _machine.popState();
		}
	}

	public override void update()
	{

	}

	public override void end()
	{
        _machine.context.tableGuideMenu.SetActivation(false);
    }
}
