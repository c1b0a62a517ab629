/*
 * Menu state for creating a player, either only on this device or also on a remote score service.
 * The submit button starts a duplicate check against local users. After that it sends either a web
 * request, whose JSON reply decides success, or creates the player locally at once. A successful
 * creation writes the player to PlayerPrefs and to the in-memory user list. Results appear in a
 * prompt panel, and the try-again button resets the form.
 */
using UnityEngine;

public class MenuCreateUser : SKState<MenuManager>
{
	private CheckBoxGeneric checkbox_online;
	private GameObject blurb_online;
	private GameObject blurb_offline;
	private MELVIZOTextInput username;
	private ButtonGenericAction submit;
	public bool isActive;
	private MELVIZODisplay loading;
	
	
	public MELVIZODisplay prompt;
	public MELVIZOText heading;
	public MELVIZOText message;
	public MELVIZODisplay new_game;
	public MELVIZODisplay try_again;
	
	private Transform transformCache;
	
	private  ApplicationDataDTO DTO;
	public bool firstRun = true;
	/// <summary>
	/// Created on the first online send and reused for later ones; its www holds the last reply.
	/// </summary>
	private WWWUtility wwwutil;
	
	public override void begin()
	{
		_machine.context.createUserMenu.SetActivation(true,false);
		_machine.context.previousButton.SetActivation(true,false);
		
		_machine.context.BlinkPreviousArrow();
		
		if(firstRun)
		{
		    firstRun = false;
			DTO = ApplicationFactory.DTO;
			transformCache = _machine.context.createUserMenu.transform;
			
			checkbox_online = transformCache.Find("checkbox_online").gameObject.GetComponent<CheckBoxGeneric>();
			checkbox_online.receiver = OnCheckBoxOnline;
			
			blurb_online = transformCache.Find("blurb_online").gameObject;
			blurb_offline = transformCache.Find("blurb_offline").gameObject;
			
			loading = transformCache.Find("loading").gameObject.GetComponent<MELVIZODisplay>();
			
			username = transformCache.Find("username").gameObject.GetComponent<MELVIZOTextInput>();
			
			submit = transformCache.Find("submit").gameObject.GetComponent<ButtonGenericAction>();
			submit.receiver = OnSubmit;
			
			prompt = transformCache.Find("prompt").gameObject.GetComponent<MELVIZODisplay>();
			heading = transformCache.Find("prompt/heading").gameObject.GetComponent<MELVIZOText>();
			message = transformCache.Find("prompt/message").gameObject.GetComponent<MELVIZOText>();
			new_game = transformCache.Find("prompt/new_game").gameObject.GetComponent<MELVIZODisplay>();
			try_again = transformCache.Find("prompt/try_again").gameObject.GetComponent<MELVIZODisplay>();
		    ButtonGenericAction a = try_again.gameObject.GetComponent<ButtonGenericAction>();
			a.receiver = ResetScreenAfterPrompt;
		}
		
		//used in case player tries to login again 
		prompt.SetActivation(false,false);
		
		
		// Every visit starts with the online option ticked, its matching blurb shown, and an empty
		// name field with no cursor.
		checkbox_online.SetState(true);
		OnCheckBoxOnline(true);
		
		username.setCursorActivation(false);
		username.SetText(string.Empty);
		
		loading.SetActivation(false,false);
		
		isActive = true;
	}
	public void OnCheckBoxOnline(bool newState)
	{
		if(newState == true)
	    {
			blurb_online.active = true;
			blurb_offline.active = false;
		}
		else
		{
			blurb_online.active = false;
			blurb_offline.active = true;
		}
	}
	
	public void OnSubmit(bool newState)
	{

		Debug.Log("submit");
		// An empty name does nothing. Otherwise the form is hidden behind the loading display
		// until a prompt replaces it.
		if(username.text.Length > 0)
		{
			_machine.context.createUserMenu.SetActivation(false,true);
			loading.SetActivation(true,false);
			SendData();
		}
	}
	
	public void SendData()
	{
		//check if the name is used in either online or locally
		//compare against local list
		bool foundMatch = false;
		// Exact, case-sensitive string match against every local user. A match ends the attempt
		// with an error prompt before any web request is made.
		for(int i  = 0; i < DTO.users.Count;i++)
		{
			if(DTO.users[i].userName == username.text)
			{
				foundMatch = true;
				break;
			}
			
		}
		if(foundMatch == true)
		{
			PromptError("This username has already been taken , try something different");
			return;
		}	
		
		//it looks like we pass , but lets test it online			
		
		
		if(checkbox_online.currentState == true)
		{
			// On later sends CreateForm is called before the fields are added again.
			if(wwwutil == null)
			{
				wwwutil = _machine.context.createUserMenu.gameObject.AddComponent<WWWUtility>();
			}
			else
			{
				wwwutil.CreateForm();
			}
			
			wwwutil.url = "https://www.scoreoid.com/api/createPlayer";
			wwwutil.AddField("api_key", "YOUR_API_KEY");
			wwwutil.AddField("game_id", "YOUR_GAME_ID");
			wwwutil.AddField("response", "JSON");
			wwwutil.AddField("username", username.text);
			wwwutil.receiver = OnDataReceived;
			wwwutil.Send();
		}
		else
		{
			CreateUserLocally();
			PromptSuccess();
		}
	}
	
	
	void OnDataReceived (bool completeWithoutError)
	{
		Debug.Log("completeWithoutError:"+completeWithoutError);
		if(completeWithoutError == true)
		{
			// The reply is checked for two keys independently: an error key shows its text, and a
			// success key creates the player locally and shows success.
			var N = SimpleJSON.JSON.Parse(wwwutil.www.text);
			if(N["error"] != null)
			{
				PromptError(N["error"]);
			}
			if(N["success"] != null)
			{
				//remote creation worked 
				CreateUserLocally();
				PromptSuccess();
			}

			Debug.Log(wwwutil.www.text);
		}
		else
		{
			// On a failed request the request's own error text is shown.
			PromptError(wwwutil.www.error);
		}
	}
	
	
	public void CreateUserLocally()
	{
		// Counts before indexing. With 2 users, totalUsers becomes 3, lastUserIndex 2 and the key
		// prefix "n2", giving keys "n2hs0" to "n2hs4".
		DTO.totalUsers++;
		DTO.lastUserIndex = DTO.totalUsers-1;
		
		PlayerPrefs.SetInt("totalUsers",DTO.totalUsers);
		PlayerPrefs.SetInt("lastUserIndex",DTO.lastUserIndex);
		
		string preFix = "n"+DTO.lastUserIndex;
		
		PlayerPrefs.SetString(preFix,username.text);
		
		// The in-memory player added at the end must land at index lastUserIndex, so DTO.users
		// must hold totalUsers entries before the call.
		PinballPlayerDTO p = ScriptableObject.CreateInstance<PinballPlayerDTO>();
		p.userName = username.text;
		
		PlayerPrefs.SetInt(preFix+"hs0",0);
		PlayerPrefs.SetInt(preFix+"hs1",0);
		PlayerPrefs.SetInt(preFix+"hs2",0);
		PlayerPrefs.SetInt(preFix+"hs3",0);
		PlayerPrefs.SetInt(preFix+"hs4",0);
	
		if(checkbox_online.currentState == true)
		{
	      p.hasOnlineRegistered = 1;
		}
		else
		{
		  p.hasOnlineRegistered = 0;
		}
		// i1 records whether the player registered online (1) or not (0); i2 starts at 0.
		PlayerPrefs.SetInt(preFix+"i1",p.hasOnlineRegistered);
		PlayerPrefs.SetInt(preFix+"i2",0);
		DTO.users.Add(p);
		// PlayerPrefs.Save writes all keys set above at once.
		PlayerPrefs.Save();

		_machine.context.setMenusUserName();
	}
	
	public void PromptSuccess()
	{
		Debug.Log("PromptSuccess:");
		if(isActive == true)
		{
			// Success hides try_again and leaves the new_game button; PromptError does the
			// opposite.
			loading.SetActivation(false,false);
			heading.SetText("SUCCESS");
			message.SetText("Your username has been created.");
			prompt.SetActivation(true,false);
			try_again.SetActivation(false,false);
			prompt.Invalidate();
		}
	}
	public void PromptError(string error)
	{
		Debug.Log("PromptError:"+error);
		if(isActive == true)
		{
			loading.SetActivation(false,false);
			heading.SetText("FAILED");
			message.SetText(error);
			prompt.SetActivation(true,false);
			new_game.SetActivation(false,false);
			prompt.Invalidate();
		}
	}
	
	/// <summary>
	/// Wired to the try_again button. Shows the form again and re-applies the checkbox state and
	/// its blurb; the entered name is not cleared.
	/// </summary>
	public void ResetScreenAfterPrompt(bool blank)
	{
		_machine.context.createUserMenu.SetActivation(true,false);
		prompt.SetActivation(false,false);
		loading.SetActivation(false,false);
		checkbox_online.SetState(checkbox_online.currentState);
		OnCheckBoxOnline(checkbox_online.currentState);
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
		// NEW_GAME hides the menus outright instead of returning to the previous state.
		if (gameEvent.eventType == Constants.GameEvents.NEW_GAME)
		{
			_machine.changeState<MenuHide>();
		}
	}
	
	public override void end()
	{
		// Cleared first so that a web reply arriving after leaving this screen leaves the prompt
		// untouched.
		isActive = false;
		_machine.context.createUserMenu.SetActivation(false, false);
	}	
}
