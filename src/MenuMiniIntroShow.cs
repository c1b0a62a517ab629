/*
 * Menu state for the small pre-game panel: the no-player version when lastUserIndex is -1,
 * otherwise the has-player version. NEW_GAME hides the menus. CHANGE_PLAYER opens the create-user
 * screen for one user or none, otherwise the chooser, each through MenuShow.
 */
using UnityEngine;

public class MenuMiniIntroShow : SKState<MenuManager>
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
		
		if(DTO.lastUserIndex == -1)
		{
		    _machine.context.miniMenuIntroNoplayer.SetActivation(true,false);
		}
		else
		{			
			_machine.context.miniMenuIntroHasPlayer.SetActivation(true,false);
		}
	}
	
	public override void OnGameEvent(EventForGame gameEvent)
	{

            if (gameEvent.eventType == Constants.GameEvents.NEW_GAME)
            {
                _machine.changeState<MenuHide>();
            }

		if(gameEvent.eventType == Constants.GameEvents.CHANGE_PLAYER)
		{
			if(DTO.totalUsers <= 1)
			{
				_machine.changeState<MenuShow>();
				_machine.changeState<MenuCreateUser>();
			}
			else
			{
				_machine.changeState<MenuShow>();
				_machine.changeState<MenuChooseUser>();
			}
		}
	}
	
	public override void end()
	{
		
		// Picks the panel to hide with the same test as begin.
		if(DTO.lastUserIndex == -1)
		{
		    _machine.context.miniMenuIntroNoplayer.SetActivation(false,false);
		}
		else
		{			
			_machine.context.miniMenuIntroHasPlayer.SetActivation(false,false);
		}
	}
}
