using UnityEngine;

public class TriggerBasic : MonoBehaviour {
	public bool proximityDetected;
	
	//This would ONLY be if you have added a rigibody to both player and cookie 
	//OR add a rigibody to either and check the proper OTHER gameobject for something (like another rigidbody)
	
	private void OnTriggerEnter () {
		proximityDetected = true;
	}
	
	private void OnTriggerExit () {
		proximityDetected = false;
	}
}
