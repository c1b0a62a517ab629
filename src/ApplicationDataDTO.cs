/*
 * Holds game-session state as public fields on a component: play and pause flags, score, bonus
 * amounts and counters, ball counts and the user list. It also formats scores as fixed-width digit
 * strings. PadZeroIntToString picks how many zeros to prefix by testing the value against
 * descending thresholds of all-nines.
 */
using UnityEngine;
using System.Collections.Generic;

public class ApplicationDataDTO : MonoBehaviour
{
	public bool isPlaying;
	public bool isPaused = true;
	public bool gameStarted;

	public int scoreCurrent;
	public int speedyMissionBonus = 2000000;
	public int speedyMissionCount;
	public int multiMissionBonus = 1000000;
	public int multiplierCurrent = 1;
	public int multiMissionCount;
	public int missionTimeBonus = 1000000;
	public float missionTimeValue;

	public int extraBallBonus = 2000000;
	public int extraBallCount;

	public int ballSaveBonus = 1000000;
	public int ballSaveCount;

	public int ballsAvailable = 3;
	public int ballsAvailableMax = 5;

	public int gameLoadedCount = 0;
	public int totalUsers;

	public int lastUserIndex = -1;


	public string cameraViewDescriptionCurrent;
	public List<PinballPlayerDTO> users = new List<PinballPlayerDTO>();

	/// <summary>
	/// Pads to ten characters. For example, 4521 is over 999 but not over 9999, so six zeros are
	/// prefixed, giving "0000004521". Negative values reach the last branch and get nine zeros
	/// before the minus sign, as in "000000000-5".
	/// </summary>
	public string PadZeroIntToString(int val){
		string retStr;
		if (val > 999999999){
			retStr = string.Empty+val ;
		}else if (val > 99999999){
			retStr = "0"+val ;
		}else if (val > 9999999){
			retStr = "00"+val ;
		}else if (val > 999999){
			retStr = "000"+val ;
		}else if (val > 99999){
			retStr = "0000"+val ;
		}else if (val > 9999){
			retStr = "00000"+val ;
		}else if (val > 999){
			retStr = "000000"+val ;
		}else if (val > 99){
			retStr = "0000000"+val ;
		}else if (val > 9){
			retStr = "00000000"+val ;
		}else {
			retStr = "000000000"+val ;
		}
		return retStr;
	}

	
}
