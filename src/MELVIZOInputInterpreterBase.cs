using UnityEngine;

/**
 * 
 * This utility class is used by the MELVIZOImput singleton script to test against 2d objects and then draft them in against the related touch id
 * 
 */


public class MELVIZOInputInterpreterBase : MonoBehaviour {

	public Transform transformCache;
	
	public Gesture gesture;
	public GestureInterpreter gestureInterpreter; 	// used by all other derived InputInterpreters 
	
	public bool hasBeenCreated;

	public virtual void create () {
		transformCache = transform;
		gesture = ScriptableObject.CreateInstance<Gesture>();
		gestureInterpreter = ScriptableObject.CreateInstance<GestureInterpreter>();
		gestureInterpreter.setGesture(gesture);
	}
	
	// the root of the inputs events, to be optionally overiddent by a derived class
	public virtual void InputEvents (InputVO inputData) {
			
	}
}
