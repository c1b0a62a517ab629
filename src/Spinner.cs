using UnityEngine;

public class Spinner : MonoBehaviour
{
	// Use this for initialization
	void Start (){
		rigidbody.maxAngularVelocity = 14f * 2f;
	}

	// Update is called once per frame
	void Update (){
		
	}
}
