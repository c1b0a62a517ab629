using UnityEngine;
using System.Collections;

//Web driver utility that enables sending and receving through a WWW network connection
// Its important to instantiate an instance of this and to allow a request to complete - by checking and
// doing work on the receiver callback
public class WWWUtility : MonoBehaviour
{
	public string url = string.Empty;
	private WWWForm form;
	public WWW www;

	//Callback request
	public System.Action<bool> receiver;

	//Allows this to survive its use
	public bool destroyOnceComplete;
	private bool formCreated;


	public void CreateForm(){
		formCreated = true;
		form = new WWWForm();
	}

	public void AddField(string key, string field){
		if(!formCreated){
			CreateForm();
		}
		//setup to be called right after initilization - add fields for forms
		form.AddField(key,field);
	}
	
	public void Send(){
		if(!formCreated){
			Debug.Log("No Form has been created yet and no fields set. Create some fields or call CreateForm() manually");
			return;
		}

	
		www = new WWW( url, form );
		StartCoroutine(WaitForRequest(www));
	}
	
	private IEnumerator WaitForRequest(WWW www){
		yield return www;

		if(www.error == null){
			receiver(true);
		}else{
			receiver(false);
		}
		if (destroyOnceComplete) {
			receiver = null;
			Destroy(this);
		}
	}

}
