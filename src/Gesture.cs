using UnityEngine;

//DTO for passing in a generic gesture JSON object

[System.Serializable]
public class Gesture : ScriptableObject
{
	public float timeStart;
	public float timeTotal;
	public InputVO inputData;
	public bool validateMovement;
	public Vector2 startPosition;
	public GestureType type;
	
	public enum GestureType
	{
		NONE,
		CLICK,
		SWIPE_LEFT,
		SWIPE_RIGHT,
		SWIPE_UP,
		SWIPE_DOWN,
		DRAG,
		STATIONARY
	}
}
