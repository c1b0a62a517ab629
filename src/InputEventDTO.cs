/*
 * Groups screen and peripheral input records into arrays, each paired with a length and an active
 * count.
 */
using UnityEngine;

public class InputEventDTO : ScriptableObject
{

	public int screenVOCOllectionLength;
	public InputVO[] screenVOCollection; 
	public int screenVOActiveCount;
	
	public int peripheralVOCOllectionLength;
	public InputVO[] peripheralVOCollection; 
	public int peripheralVOActiveCount;
	 
}
