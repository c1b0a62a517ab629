/*
 * Holds one player's name, online registration and submit flags stored as ints, camera preferences
 * and five score slots.
 */
using UnityEngine;

public class PinballPlayerDTO : ScriptableObject
{
	
	public int hasOnlineRegistered;
	public int onlineSubmitPending;

	public string userName = string.Empty;
	public bool cameraTrackingActivated;
	public string lastCameraView = "CAM_1";
	public int[] scores = new int[5];

}
