/*
 * Holds one touch or key input sample: finger, position and motion, tap count, phase, key and
 * character. The phase starts as Ended.
 */
using UnityEngine;

public class InputVO : Object
{
	public int fingerId;
	public UnityEngine.Vector2 position;
	public UnityEngine.Vector2 deltaPosition;
	public float deltaTime;
	public int tapCount;
	public UnityEngine.TouchPhase phase = UnityEngine.TouchPhase.Ended;
	public bool InUse;
	public KeyCode keyCode;
	public string character;
}
