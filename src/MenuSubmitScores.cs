/*
 * Runs the online score upload for the current player, and registers the player's name with the
 * remote leaderboard first if they have not yet registered online. begin shows the panel, looks up
 * its child widgets once, and then calls SendUserName or SendScore depending on the stored
 * registration flag. When registration succeeds, the name is saved locally and SendScore runs
 * next. When the upload succeeds, the pending flag is cleared and the menu moves to the high score
 * screen. A failure shows a prompt, and its try-again button repeats whichever step the retry
 * flags mark.
 */
using UnityEngine;

public class MenuSubmitScores : SKState<MenuManager>
{		
	MELVIZOTextInput username;
	ButtonGenericAction submit;
	/// <summary>
	/// True between begin and end. The response callbacks check it because a request can finish
	/// after the player has left this menu.
	/// </summary>
	public bool isActive = false;
	/// <summary>
	/// Makes the child lookups and button wiring in begin run only on the first activation of this
	/// instance.
	/// </summary>
	public bool firstRun = true;
	
	MELVIZODisplay loading;
	
	Transform transformCache;
	
	ApplicationDataDTO DTO;
	
	/// <summary>
	/// Separate request components for registration and for score upload. Each is added on first
	/// use and reused afterwards, with its receiver pointing at its own callback.
	/// </summary>
	WWWUtility wwwutil;
	WWWUtility wwwutil2;
	
	/// <summary>
	/// Set by a failed upload or registration. OnTryAgain reads these flags to decide what to
	/// resend.
	/// </summary>
	public bool retryScoreSend = false;
	public bool retryNameSend = false;
	
	public MELVIZODisplay prompt;
	public MELVIZOText heading;
	public MELVIZOText message;
	public MELVIZODisplay change_username;
	public MELVIZODisplay try_again;
	
	public override void begin()
	{	   
		_machine.context.submitScoresMenu.SetActivation(true);       
		_machine.context.previousButton.SetActivation(true);
		_machine.context.BlinkPreviousArrow();
		
		if(firstRun)
		{
			firstRun = false;
			DTO = ApplicationFactory.DTO;
			transformCache = _machine.context.submitScoresMenu.transform;
			// Paths are relative to the submit scores menu. If a child is renamed, Find returns
			// null and the chained gameObject access throws.
			loading = transformCache.Find("loading").gameObject.GetComponent<MELVIZODisplay>();
			username = transformCache.Find("change_username/username").gameObject.GetComponent<MELVIZOTextInput>();
			submit = transformCache.Find("change_username/submit").gameObject.GetComponent<ButtonGenericAction>();
			submit.receiver = OnSubmit;	
			change_username = transformCache.Find("change_username").gameObject.GetComponent<MELVIZODisplay>();
			prompt = transformCache.Find("prompt").gameObject.GetComponent<MELVIZODisplay>();
			heading = transformCache.Find("prompt/heading").gameObject.GetComponent<MELVIZOText>();
			message = transformCache.Find("prompt/message").gameObject.GetComponent<MELVIZOText>();
			try_again = transformCache.Find("prompt/try_again").gameObject.GetComponent<MELVIZODisplay>();
			
			ButtonGenericAction tryagainButton = try_again.gameObject.GetComponent<ButtonGenericAction>();
			tryagainButton.receiver = OnTryAgain;	
		}
		
		// Reset on every visit so that a retry choice from an earlier visit does not carry over.
		retryScoreSend = false;
		retryNameSend = false;
		
		prompt.SetActivation(false);
		change_username.SetActivation(false);
		username.setCursorActivation(false);
		// The input is prefilled with the last user's stored name, which SendUserName sends unless
		// the player edits it.
		username.SetText(DTO.users[DTO.lastUserIndex].userName);
		loading.SetActivation(true);
		
		isActive = true;
		
		// A value of 0 means the player has not registered online. In that case the score is not
		// sent here; SendScore is reached from the registration success callback instead.
		if(DTO.users[DTO.lastUserIndex].hasOnlineRegistered == 0)
		{
		   SendUserName();
		}
		else
		{
		   SendScore();
		}
	}
     
	
	public void SendScore()
	{
		// The first call adds the request component to the menu object. Later calls reuse it and
		// call CreateForm before the fields are added again.
		if (wwwutil2 == null)
		{
			wwwutil2 = _machine.context.submitScoresMenu.gameObject.AddComponent<WWWUtility>();
		}
		else
		{
			wwwutil2.CreateForm();
		}
		
		wwwutil2.url = "https://www.scoreoid.com/api/createScore";
		wwwutil2.AddField("api_key", "YOUR_SCOREOID_API_KEY");
		wwwutil2.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
		wwwutil2.AddField("response", "JSON");
		wwwutil2.AddField("username", DTO.users[DTO.lastUserIndex].userName);
		// Only scores[0] of the last user is submitted, converted to text.
		wwwutil2.AddField("score", "" + DTO.users[DTO.lastUserIndex].scores[0]);

		wwwutil2.receiver = OnSendScoreDataReceived;
		wwwutil2.Send();
	}
	
	void OnSendScoreDataReceived(bool completeWithoutError)
	{
		if(completeWithoutError)
		{		
			var N = SimpleJSON.JSON.Parse(wwwutil2.www.text);
			
			// An error key marks the score for retry and shows its text in the failure prompt.
			if(N["error"] != null)
			{
				retryScoreSend = true;
				PromptError(N["error"]);
			}
			
			if(N["success"] != null)
			{
			   // Keys are n plus the user index, so user 3 gives "n3i2". That key is set to 0
			   // together with onlineSubmitPending.
			   string BASE_KEY_FOR_DTO = "n" + DTO.lastUserIndex;
			   PlayerPrefs.SetInt(BASE_KEY_FOR_DTO + "i2", 0);
			   DTO.users[DTO.lastUserIndex].onlineSubmitPending = 0;
			   PlayerPrefs.Save();
			
			   // The pending flag is saved even if the menu was left in the meantime; only the
			   // navigation is skipped.
			   if(!isActive)
			   {
				  return;
			   }
			   
			   _machine.context.loadOnlineScorespending = true;	
			   // The menu passes through MenuShow into MenuHighScore, with loadOnlineScorespending
			   // set beforehand for that menu to read.
			   _machine.changeState<MenuShow>();
			   _machine.changeState<MenuHighScore>();			   
			}
		}
		else
		{
			retryScoreSend = true;
			PromptError(wwwutil2.www.error);
		}
	}
	
	public void OnSubmit(bool newState)
	{
		Debug.Log("submit");
		 // An empty name is ignored, and the change-name panel stays open.
		 if(username.text.Length > 0)
		 {         
			change_username.SetActivation(false);
			loading.SetActivation(true);       
		    SendUserName();
		 }
	}
	
	public void SendUserName()
	{
		if (wwwutil == null)
		{
			wwwutil = _machine.context.submitScoresMenu.gameObject.AddComponent<WWWUtility>();
		}
		else
		{
			wwwutil.CreateForm();
		}
		
	    wwwutil.url = "https://www.scoreoid.com/api/createPlayer";
		wwwutil.AddField("api_key", "YOUR_SCOREOID_API_KEY");
		wwwutil.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
		wwwutil.AddField("response", "JSON");
		// The name is taken from the input field rather than the stored user, so an edited name is
		// the one registered.
		wwwutil.AddField("username", username.text);
		wwwutil.receiver = OnSendUserNameDataReceived;
		
		wwwutil.Send();
	}
	
	void OnSendUserNameDataReceived(bool completeWithoutError)
	{
		Debug.Log("completeWithoutError:" + completeWithoutError);
		
		if(completeWithoutError)
		{
			var N = SimpleJSON.JSON.Parse(wwwutil.www.text);
			if(N["error"] != null)
			{
				retryNameSend = true;
				PromptError(N["error"]);
			}
			
			if(N["success"] != null)
			{
				// The new name is saved locally before the score upload, which reads it from the
				// user record.
				retryNameSend = false;
				UpdateUserLocally();
				SendScore();
			}
			
			Debug.Log(wwwutil.www.text);
		}
		else
		{
			retryNameSend = true;
		    PromptError(wwwutil.www.error);
		}
		
	}
	
	public void UpdateUserLocally()
	{
		// Writes the name under n<index> and 1 under n<index>i1, mirroring hasOnlineRegistered so
		// that later visits skip registration.
		string BASE_KEY_FOR_DTO = "n" + DTO.lastUserIndex;
		PlayerPrefs.SetString(BASE_KEY_FOR_DTO, username.text);
		
		DTO.users[DTO.lastUserIndex].userName = username.text;
		DTO.users[DTO.lastUserIndex].hasOnlineRegistered = 1;		
		PlayerPrefs.SetInt(BASE_KEY_FOR_DTO + "i1", 1);		
		_machine.context.setMenusUserName();
		PlayerPrefs.Save();				
	}
	
	public void PromptError(string error)
	{
		Debug.Log("PromptError" + ":" + error);
		
		// Failures that arrive after end are only logged.
		if(!isActive)
		{
			return;
		}
		
		
		loading.SetActivation(false);
		heading.SetText("FAILED");
		message.SetText(error);
		prompt.SetActivation(true);
		prompt.Invalidate();
	}
	
	public void OnTryAgain(bool blank)
	{
		// A score retry resends straight away. A name retry reopens the change-name panel, so the
		// new attempt goes through OnSubmit.
		if(retryScoreSend)
		{
		  _machine.context.submitScoresMenu.SetActivation(false, true);
		  loading.SetActivation(true);
		  SendScore();
		}
		
		if(retryNameSend)
		{
			_machine.context.submitScoresMenu.SetActivation(false, true);
			change_username.SetActivation(true);
		}
		
	}

	public override void OnGameEvent(EventForGame gameEvent)
	{
		if(gameEvent.eventType == Constants.GameEvents.MENU_HIDE)
		{
		   _machine.changeState<MenuHide>();
		}
		// Unlike the table guide, the previous event switches to MenuShow instead of popping the
		// state.
		if(gameEvent.eventType == Constants.GameEvents.MENU_PREVIOUS)
		{
		  _machine.changeState<MenuShow>();
		}
	}
	
	public override void end()
	{
		// Cleared first, so any request callback arriving after this point leaves the UI and state
		// machine alone.
		isActive = false;
		_machine.context.submitScoresMenu.SetActivation(false);
	}
}
