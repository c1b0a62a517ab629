/*
 * Menu state that lists saved players and lets one be picked as the current user. On the first
 * begin it caches the shared DTO and finds the list and a hidden template row under the
 * choose-user menu. Each begin then adds rows for users that are not listed yet. Picking a row
 * stores its index in the DTO and in PlayerPrefs.
 */
using UnityEngine;

public class MenuChooseUser : SKState<MenuManager>
{
	private  ApplicationDataDTO DTO;
	public MELVIZOMaskUtility list;
	public MELVIZOText listItem;
	private  Transform transformCache;
	private bool firstRun = true;
	/// <summary>
	/// Number of users that already have a row. Rows are only added beyond this count and are never
	/// removed.
	/// </summary>
	public int lastListCount;
	
	public override void begin()
	{
		_machine.context.chooseUserMenu.SetActivation(true,false);
		_machine.context.previousButton.SetActivation(true,false);
		
		_machine.context.BlinkPreviousArrow();
		
		if(firstRun)
		{
		    firstRun = false;
			DTO = ApplicationFactory.DTO;
			
			transformCache = _machine.context.chooseUserMenu.transform;
			list = transformCache.Find("list").gameObject.GetComponent<MELVIZOMaskUtility>();
			listItem = transformCache.Find("list/scrollingWindow/player").gameObject.GetComponent<MELVIZOText>();
		}
		// The template row stays hidden, and only its clones are shown.
		listItem.gameObject.active = false;
		invalidateList();
	}
	public void invalidateList()
	{
		int numToAdd = 0;
		int i = 0;
		// Only growth is handled. With lastListCount 2 and totalUsers 5, three clones are made,
		// for users 2, 3 and 4.
		if(lastListCount != DTO.totalUsers&&DTO.totalUsers > lastListCount)
		{
			numToAdd = DTO.totalUsers - lastListCount;
			
			for(i = 0; i < numToAdd; i++)
			{
				MELVIZOText v = (Object.Instantiate(listItem, listItem.transformCache.position, listItem.transformCache.rotation)as MELVIZOText);
				v.gameObject.active = true;
				v.transformCache.parent = listItem.transformCache.parent;
				
				int u = lastListCount+i;
				v.SetText(DTO.users[u].userName);
				v.displayListIndex = u;
				list.scrollingDisplay.AddChild(v);
				ButtonListGenericAction c = v.gameObject.GetComponent<ButtonListGenericAction>();
				c.index = u;
				c.receiver = OnUserSelect;
			}
			lastListCount = DTO.totalUsers;
		}
		else
		{
		}
		list.Invalidate();
	}
	
	public void OnUserSelect(int listIndex)
	{
		DTO.lastUserIndex = listIndex;
		PlayerPrefs.SetInt("lastUserIndex", listIndex);
		PlayerPrefs.Save();
		// Refreshes the user name shown on the menus after the selection changes.
		_machine.context.setMenusUserName();
	}
	
	public override void OnGameEvent(EventForGame gameEvent)
	{
        if (gameEvent.eventType == Constants.GameEvents.MENU_HIDE)
        {
            _machine.changeState<MenuHide>();
        }
		if (gameEvent.eventType == Constants.GameEvents.MENU_PREVIOUS)
		{
			_machine.popState();
		}
		if (gameEvent.eventType == Constants.GameEvents.CREATE_PLAYER)
		{
			_machine.changeState<MenuShow>();
			_machine.changeState<MenuCreateUser>();
		}
	}
	
	
	
	public override void end()
	{
		_machine.context.chooseUserMenu.SetActivation(false, false);
	}	
}
