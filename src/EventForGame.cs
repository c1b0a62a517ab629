using UnityEngine;

// a stnadard DTO to hold very specific types for event broadcasts/dispatches
// It offers very broad holding - with a proper recevier
// This can be inherited, added by internal DTO specfics or used directly
// The eventTYPE must be ALWAYS passed up for the receiver to be able to determine what type this DTO is

public class EventForGame : Object 
{
	public Constants.GameEvents eventType;
	public GameObject gameObjectReference;
	public string data_string_1 = string.Empty;
	public string data_string_2 = string.Empty;
	public string data_string_3 = string.Empty;
	public float data_float_1;
	public int data_int_1;
	public bool data_bool_1;
}
