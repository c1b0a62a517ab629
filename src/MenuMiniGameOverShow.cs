/*
 * Menu state for the small panel shown when a game ends. With no current user (lastUserIndex -1)
 * it shows the no-player panel. Otherwise it shows the game-over panel, whose height is fitted to
 * its list. From here the player can start again, submit scores online or change player.
 */
using UnityEngine;

public class MenuMiniGameOverShow : SKState<MenuManager>
{
	private  ApplicationDataDTO DTO;
	private MELVIZODisplay list;
	private MELVIZODisplay submit;
	private MELVIZODisplay blurb1;
	private MELVIZODisplay blurb2;
	private Transform transformCache;
	private bool firstRun = true;
	
	public override void begin()
	{
		if(firstRun)
		{
			firstRun = false;
			DTO = ApplicationFactory.DTO;
			
			transformCache = _machine.context.miniMenuGameOverPlayer.transform;
			list = transformCache.Find("list").gameObject.GetComponent<MELVIZODisplay>();
			submit = transformCache.Find("list/submit").gameObject.GetComponent<MELVIZODisplay>();
			blurb1 = transformCache.Find("list/blurb1").gameObject.GetComponent<MELVIZODisplay>();
			blurb2 = transformCache.Find("list/blurb2").gameObject.GetComponent<MELVIZODisplay>();
			
		}
		
		
		if(DTO.lastUserIndex == -1)
		{
		    _machine.context.miniMenuIntroNoplayer.SetActivation(true,false);
		}
		else
		{			
			_machine.context.miniMenuGameOverPlayer.SetActivation(true,false);
		}
	
		_machine.context.pauseButton.SetActivation(false,false);
	    _machine.context.mainItems.SetActivation(false,false);
		
		
		// Submit and its two blurbs are hidden when there is no user or nothing is pending, before
		// the list is measured below.
		if(DTO.lastUserIndex == -1 || DTO.users[DTO.lastUserIndex].onlineSubmitPending == 0)
		{
				submit.SetActivation(false,false);
				blurb1.SetActivation(false,false);
				blurb2.SetActivation(false,false);
		}
		
		// The list is invalidated, sized to its display-list rectangle, then invalidated again so
		// that windowRect reflects the new size before it is read.
		list.Invalidate();
		list.setDimensionPreMultiplied(list.displayListRect.width,list.displayListRect.height);
		list.Invalidate();
		

		// Panel height is the list height plus 80, so a 300-high list gives a 380-high panel; the
		// nine-slice scaling is then applied again.
		_machine.context.miniMenuGameOverPlayer.slice9Height = list.windowRect.height +80;
		_machine.context.miniMenuGameOverPlayer.setDimensionPreMultiplied(_machine.context.miniMenuGameOverPlayer.width,_machine.context.miniMenuGameOverPlayer.slice9Height);		
		_machine.context.miniMenuGameOverPlayer.applyScale9();
		_machine.context.miniMenuGameOverPlayer.Invalidate();
		
	  _machine.context.miniMenuGameOverPlayer.Invalidate();
	}
	
	public override void OnGameEvent(EventForGame gameEvent)
	{
		if (gameEvent.eventType == Constants.GameEvents.NEW_GAME)
		{
			_machine.changeState<MenuHide>();
		}
        if (gameEvent.eventType == Constants.GameEvents.MENU_HIDE)
        {
            _machine.changeState<MenuHide>();
        }
		
		if (gameEvent.eventType == Constants.GameEvents.SUBMIT_SCORES_ONLINE)
		{
			_machine.changeState<MenuShow>();
			_machine.changeState<MenuSubmitScores>();
		}
		
		if(gameEvent.eventType == Constants.GameEvents.CHANGE_PLAYER)
		{
			// With one user or none there is nobody else to pick, so a new user is created instead
			// of opening the chooser.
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
		
		// Hides whichever panel the same test picks, which matches begin only if lastUserIndex has
		// not changed since then.
		if(DTO.lastUserIndex == -1)
		{
		    _machine.context.miniMenuIntroNoplayer.SetActivation(false,false);
		}
		else
		{			
			_machine.context.miniMenuGameOverPlayer.SetActivation(false,false);
		}
	}	
}
