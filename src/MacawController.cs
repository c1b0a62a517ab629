/*
 * Spins the object about its vertical axis at 40 degrees per second, one full turn every 9
 * seconds, independent of frame rate.
 */
using UnityEngine;

public class MacawController : MonoBehaviour {
	
	private Transform transformCache;
	
	private float speed=-40;
	private Vector3 axis=Vector3.up;	
	
	// Use this for initialization
	private void Start ()
	{
		transformCache=transform;
	}
	
	// Update is called once per frame
	private void Update () {
		
		transformCache.Rotate(axis,speed*Time.deltaTime);
	
	}
}
