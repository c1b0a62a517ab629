using UnityEngine;

public class Table : MonoBehaviour
{
	// Use this for initialization
	void Start (){
		transform.rotation = Quaternion.Euler(-6,0,0);
	}
}
