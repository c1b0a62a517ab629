/*
 * Root menu state: begin hides the pause and previous buttons and shows the main items and the
 * root menu, and each event switches to the matching screen. end hides only the root menu, so the
 * main items stay up for the screen that follows.
 */
using UnityEngine;

public class MenuShow : SKState<MenuManager>
{
	private  ApplicationDataDTO DTO;
	private bool firstRun = true;
	
	public override void begin()
	{
		if(firstRun)
		{
			firstRun = false;
			DTO = ApplicationFactory.DTO;
		}
		
		_machine.context.pauseButton.SetActivation(false,false);
        _machine.context.mainItems.SetActivation(true,false);
		_machine.context.rootMenu.SetActivation(true,false);
		_machine.context.previousButton.SetActivation(false, false);
	}
	
	public override void OnGameEvent(EventForGame gameEvent)
	{
		if (gameEvent.eventType == Constants.GameEvents.NEW_GAME)
		{
			_machine.changeState<MenuHide>();
		}
		
		if (gameEvent.eventType == Constants.GameEvents.MENU_HIGHSCORES)
		{
			_machine.changeState<MenuHighScore>();
		}
		
		if (gameEvent.eventType == Constants.GameEvents.MENU_CAMERA)
		{
			_machine.changeState<MenuCamera>();
		}
		
		if (gameEvent.eventType == Constants.GameEvents.CHANGE_PLAYER)
		{
			// With one user or none, change player goes straight to creating a user instead of the
			// chooser.
			if(DTO.totalUsers <= 1)
            {
				_machine.changeState<MenuCreateUser>();
			}
			else
			{
				_machine.changeState<MenuChooseUser>();
			}
		}
		if (gameEvent.eventType == Constants.GameEvents.TABLE_GUIDE_OPEN)
		{
			_machine.changeState<MenuTableGuide>();
		}
        if (gameEvent.eventType == Constants.GameEvents.MENU_HIDE)
        {
            _machine.changeState<MenuHide>();
        }
	}
	
	public override void end()
	{
		_machine.context.rootMenu.SetActivation(false,false);
	}
}
