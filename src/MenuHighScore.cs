/*
 * Menu state showing a five-row high-score table, built either from the local players' saved
 * scores or from a remote top-five request. The online and local checkboxes act as a pair: ticking
 * one unticks the other and reloads the table. Online loading hides the menu behind a loading
 * display until OnDataReceived fills the rows. The submit button shows only while the current user
 * has a pending online submission. isActive, true between begin and end, keeps a late reply from
 * showing the menu again.
 */
using UnityEngine;

public class MenuHighScore : SKState<MenuManager>
{
	public CheckBoxGeneric online;
	public CheckBoxGeneric local;
	public MELVIZODisplay submit;
	
	/// <summary>
	/// Working top-five table for local scores: scores[k] is the k-th highest score, and
	/// userIndex[k] is the user who owns it.
	/// </summary>
	public int[] scores = new int[5];
	public int[] userIndex = new int[5];
	public MELVIZOText[] usernamesTFields = new MELVIZOText[5];
	public MELVIZOText[] scoresTFields = new MELVIZOText[5];
	
	private WWWUtility wwwutil;
	private ApplicationDataDTO DTO;
	private Transform transformCache;
	public MELVIZODisplay loading;
	 public bool isActive;
	public bool firstRun = true;
	
	public override void begin()
	{
		_machine.context.highScoresMenu.SetActivation(true,false);
		_machine.context.previousButton.SetActivation(true,false);
		
		_machine.context.BlinkPreviousArrow();
		
		if(firstRun)
		{
			firstRun = false;
			DTO =  ApplicationFactory.DTO;
			transformCache = _machine.context.highScoresMenu.transform;
			
			online = transformCache.Find("online").gameObject.GetComponent<CheckBoxGeneric>();
			online.receiver = OnCheckboxOnline;
			
			local = transformCache.Find("local").gameObject.GetComponent<CheckBoxGeneric>();
			local.receiver = OnCheckboxLocal;
			
			submit = transformCache.Find("submit").gameObject.GetComponent<MELVIZODisplay>();
			loading = transformCache.Find("loading").gameObject.GetComponent<MELVIZODisplay>();
			
			usernamesTFields[0] = transformCache.Find("list/score1/username").gameObject.GetComponent<MELVIZOText>();
			scoresTFields[0] = transformCache.Find("list/score1/score").gameObject.GetComponent<MELVIZOText>();
			
			usernamesTFields[1] = transformCache.Find("list/score2/username").gameObject.GetComponent<MELVIZOText>();
			scoresTFields[1] = transformCache.Find("list/score2/score").gameObject.GetComponent<MELVIZOText>();
			
			usernamesTFields[2] = transformCache.Find("list/score3/username").gameObject.GetComponent<MELVIZOText>();
			scoresTFields[2] = transformCache.Find("list/score3/score").gameObject.GetComponent<MELVIZOText>();
			
			usernamesTFields[3]= transformCache.Find("list/score4/username").gameObject.GetComponent<MELVIZOText>();
			scoresTFields[3] = transformCache.Find("list/score4/score").gameObject.GetComponent<MELVIZOText>();
			
			usernamesTFields[4] = transformCache.Find("list/score5/username").gameObject.GetComponent<MELVIZOText>();
			scoresTFields[4] = transformCache.Find("list/score5/score").gameObject.GetComponent<MELVIZOText>();	
			
			
			for(int i = 0; i < 5;i++)
			{
				scores[i] = 0;
				// -1 marks a row with no owner yet.
				userIndex[i] = -1;
			}
		}
		isActive = true;
		loading.SetActivation(false,false);
		submit.SetActivation(false,false);
		
		// A pending online request from elsewhere is consumed once and opens the online tab;
		// otherwise the local tab is shown.
		if(_machine.context.loadOnlineScorespending == true)
		{
			_machine.context.loadOnlineScorespending = false;
			online.SetState(true);
			OnCheckboxOnline(true);
		}
		else
		{
			OnCheckboxLocal(true);
		}
		
	}
	public void OnCheckboxOnline(bool newState)
	{
		if(newState == true)
	    {
			local.SetState(false);
			
			// Reads the current user's pending flag, so lastUserIndex must point at an existing
			// user here.
			if(DTO.users[DTO.lastUserIndex].onlineSubmitPending == 1)
			{
				submit.SetActivation(true,false);
			}
			_machine.context.highScoresMenu.SetActivation(false,true);
			loading.SetActivation(true,false);
			LoadOnlineScores();
		}
	}
	
	public void OnCheckboxLocal(bool newState)
	{
		if(newState == true)
	    {
			online.SetState(false);
			submit.SetActivation(false,false);
			LoadLocalScores();
		}
	}
	public void LoadOnlineScores()
	{	
		
		if(wwwutil == null)
		{
			wwwutil = _machine.context.highScoresMenu.gameObject.AddComponent<WWWUtility>();
		}
		else
		{
			wwwutil.CreateForm();
		}
		
		wwwutil.url = "https://www.scoreoid.com/api/getBestScores";
		wwwutil.AddField("api_key","YOUR_API_KEY");
		wwwutil.AddField("game_id","YOUR_GAME_ID");
		wwwutil.AddField("response", "JSON");
		// Asks for at most five scores, highest first, to match the five table rows.
		wwwutil.AddField("order","desc");
		wwwutil.AddField("order_by","score");
		wwwutil.AddField("limit","5");
		wwwutil.receiver = OnDataReceived;
		wwwutil.Send();   		
	}
	void OnDataReceived (bool completeWithoutError)
	{

		
		if(completeWithoutError == true)
		{

			var N = SimpleJSON.JSON.Parse(wwwutil.www.text);
			// An error key in the reply fills every row with the failure text and a zero score.
			if(N["error"] != null)
			{
				for(int i = 0; i < 5; i++)
				{
					usernamesTFields[i].SetText("could not load score");	
					scoresTFields[i].SetText(DTO.PadZeroIntToString(0));
				}
			}
			else
			{
				// The reply is read as an array. With 3 entries, rows 0 to 2 get the player name
				// and score, and rows 3 and 4 show No Score Yet.
				int len = N.Count;
				for(int i = 0; i < 5;i++)
				{
					if(i < len)
					{
						usernamesTFields[i].SetText(N[i]["Player"]["username"]);
						scoresTFields[i].SetText(DTO.PadZeroIntToString(N[i]["Score"]["score"].AsInt));
					}
					else
					{
						usernamesTFields[i].SetText("No Score Yet");
						scoresTFields[i].SetText(DTO.PadZeroIntToString(0));
					}
				}
			}
		}
		else
		{
			for(int i = 0; i < 5; i++)
			{
				usernamesTFields[i].SetText("could not load score");
				scoresTFields[i].SetText(DTO.PadZeroIntToString(0));
			}
		}
		
		// Rows are filled even after leaving, but the menu is shown again and the checkboxes
		// re-applied only while this state is active.
		if(isActive == true)
		{
			_machine.context.highScoresMenu.SetActivation(true,false);
			local.SetState(local.currentState);
			online.SetState(online.currentState);
			// Hides submit if the pending flag was cleared while loading.
			if(DTO.users[DTO.lastUserIndex].onlineSubmitPending == 0)
			{
				submit.SetActivation(false,false);
			}

			loading.SetActivation(false,false);
		}
	}
	
	public void LoadLocalScores()
	{
		int i = 0;
		
		// With no users, every row reads No Score Yet.
		if(DTO.totalUsers == 0)
		{
			for(i = 0; i < 5;i++)
			{
				usernamesTFields[i].SetText("No Score Yet");
				scoresTFields[i].SetText(DTO.PadZeroIntToString(0));
			}
		}
		else
		{
			for(i = 0; i < DTO.totalUsers; i++)
			{
				// The first user's five scores seed the table in their stored order.
				if(i == 0)
				{
					for(int j = 0; j < 5; j++)
					{
						scores[j] = DTO.users[i].scores[j];
						userIndex[j] = i;
					}
				}
				else
				{
					int tempIndex = 0;
					for(tempIndex = 0; tempIndex < 5; tempIndex++)
					{
						// Each later score moves up from the bottom row, swapping past every row
						// it beats. Inserting 35 into 50,40,30,20,10 overwrites 10, then swaps
						// past 20 and 30, giving 50,40,35,30,20.
						for(int j = 4; j >= 0;j--)
						{
							if(DTO.users[i].scores[tempIndex] > scores[j])
							{
								if(j != 4)
								{
									scores[j+1] = scores[j];
									userIndex[j+1] = userIndex[j];
									scores[j] = DTO.users[i].scores[tempIndex];
									userIndex[j] = i;
								}
								else
								{
									scores[j] = DTO.users[i].scores[tempIndex];
									userIndex[j] = i;
								}
							}
						}
					}
				}
			}			
		}
		
		for(i = 0; i < 5;i++)
		{
				// A zero score counts as empty and is shown as No Score Yet instead of with a user
				// name.
				if(scores[i] == 0)
				{
					usernamesTFields[i].SetText("No Score Yet");
					scoresTFields[i].SetText(DTO.PadZeroIntToString(0));
				}
				else
				{
					usernamesTFields[i].SetText(DTO.users[userIndex[i]].userName);
					scoresTFields[i].SetText(DTO.PadZeroIntToString(scores[i]));
				}		
		}		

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
		
		if (gameEvent.eventType == Constants.GameEvents.SUBMIT_SCORES_ONLINE)
		{
						// Going through MenuShow first shows the main menu items before the submit
						// screen opens.
						_machine.changeState<MenuShow>();
			_machine.changeState<MenuSubmitScores>();
			
		}
	}
	
	
	
	public override void end()
	{
		 // Unlike the other screens, leaving also hides the previous button.
		 isActive = false;
		_machine.context.highScoresMenu.SetActivation(false, false);
		_machine.context.previousButton.SetActivation(false,false);
	}	
}
