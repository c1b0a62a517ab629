/*
 * Menu state for play: the menus are hidden and the pause button is shown. The high-score and
 * camera screens are entered through MenuShow, whose begin shows the main menu items first.
 */
using UnityEngine;

public class MenuHide : SKState<MenuManager>
{
	public override void begin()
	{
		_machine.context.pauseButton.SetActivation(true,false);
       _machine.context.mainItems.SetActivation(false,false);
	}
	
	public override void OnGameEvent(EventForGame gameEvent)
	{
		if(gameEvent.eventType == Constants.GameEvents.MENU_SHOW)
		{
			_machine.changeState<MenuShow>();

		}
		if(gameEvent.eventType == Constants.GameEvents.MENU_MINI_GAMEOVER_SHOW)
		{
			_machine.changeState<MenuMiniGameOverShow>();
		}
		
		if(gameEvent.eventType == Constants.GameEvents.MENU_HIGHSCORES)
		{
			_machine.changeState<MenuShow>();
			_machine.changeState<MenuHighScore>();
		}
		if(gameEvent.eventType == Constants.GameEvents.MENU_CAMERA)
		{
			_machine.changeState<MenuShow>();
			_machine.changeState<MenuCamera>();
		}			
	}
	
	public override void update()
	{
	}
	
	public override void end()
	{
	}
}
