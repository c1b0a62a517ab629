using UnityEngine;

public class KongregateAPI : MonoBehaviour {
	public bool isKongregate;
	public int userId;
	public string username = "Guest";
	public string gameAuthToken = string.Empty;
	
	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(this);
	}
	
	// Use this for initialization
	void Start () {
		Application.ExternalEval(@"if(typeof(kongregateUnitySupport) != 'undefined'){ kongregateUnitySupport.initAPI('KongregateAPI', 'OnKongregateAPILoaded');}");
	}
	
	// This message is sent by the javascript SDK after it has been fully 
	// initialized, and contains the authentication information for the active user.
	void OnKongregateAPILoaded(string userInfoString) {
		isKongregate = true;
		
		string[] split =userInfoString.Split("|"[0]);
		userId = int.Parse(split[0]);
		username = split[1];
		gameAuthToken = split[2];
		
		CreateSignInListener();
	}
	
	public void SubmitStatistic(string statisticName, int statisticValue){
		if( isKongregate ){
			Application.ExternalCall("kongregate.stats.submit",statisticName, statisticValue);
		}
	}
	
	//After the user logs in via the Javascript API, the call to 
	//CreateSignInListener will be made and any time the user disconnects or 
	//connects this method will be called. Note that the OnKongregateAPILoaded
	//function is still required, as there is no guarantee the user will 
	//log in before the API has been loaded
	public void OnKongregateUserSignedIn(string userInfoString) 
	{
		string[] split=userInfoString.Split("|"[0]);
		userId = int.Parse(split[0]);
		username = split[1];
		gameAuthToken = split[2];
	}
	
	public void CreateSignInListener()
	{
		//Register a login listener in the page
		Application.ExternalEval(
			@"kongregate.services.addEventListener('login', function(){   var services = kongregate.services;   var params=[services.getUserId(), services.getUsername(), services.getGameAuthToken()].join('|');   kongregateUnitySupport.getUnityObject().SendMessage('KongregateAPI', 'OnKongregateUserSignedIn', params);});");
	}
}
