/*
 * Converts hex color strings to Unity colors, one digit at a time through HexToInt. Six-character
 * strings are read as RRGGBB with full alpha, and eight-character strings as AARRGGBB. Any other
 * length returns the default Color, with all components zero.
 */
using UnityEngine;
using System.Collections.Generic;

// Just a static lookup for string values and public access to test against
public class UnitConverters : Object
{

	private static Dictionary<string, int> k;

	public static Color HexStringToUnityColorObject(string color){
		Color returnColor = new Color();
		char[] colorChars = color.ToCharArray();
		// Alpha comes first in eight-digit input. For example, "80FF0000" gives a = (8*16+0)/255 ≈
		// 0.50 and r = (15*16+15)/255 = 1.
		if(colorChars.Length == 8 ){  // color has ALPHA
			float c1 = HexToInt(colorChars[0])*16;
			float c2 = HexToInt(colorChars[1]);			
			float c3 = HexToInt(colorChars[2])*16;
			float c4 = HexToInt(colorChars[3]);			
			float c5 = HexToInt(colorChars[4])*16;
			float c6 = HexToInt(colorChars[5]);			
			float c7 = HexToInt(colorChars[6])*16;
			float c8 = HexToInt(colorChars[7]);	

			returnColor.r		= (c3+c4)/255;
			returnColor.g		= (c5+c6)/255;
			returnColor.b		= (c7+c8)/255;
			returnColor.a		= ((c1+c2))/255;
		}
		if(colorChars.Length == 6 ){  // color does NOT have alpha
			float c3 = HexToInt(colorChars[0])*16;
			float c4 = HexToInt(colorChars[1]);			
			float c5 = HexToInt(colorChars[2])*16;
			float c6 = HexToInt(colorChars[3]);		
			float c7 = HexToInt(colorChars[4])*16;
			float c8 = HexToInt(colorChars[5]);	
			
			// Each channel is the high digit times 16 plus the low digit, divided by 255. For
			// example, "1A" gives 26/255 ≈ 0.10.
			returnColor.r		= (c3+c4)/255;
			returnColor.g		= (c5+c6)/255;
			returnColor.b		= (c7+c8)/255;
			returnColor.a		= 1;
		}
		colorChars = null;
		return returnColor;
	}

	public static int HexToInt(char hexChar){
		// The char is turned into a one-character string for the switch. A–F match in either case,
		// and any other character maps to 0 instead of failing.
		switch (string.Empty+hexChar) {
		case "0":
			return 0;
		case "1":
			return 1;
		case "2":
			return 2;
		case "3":
			return 3;
		case "4":
			return 4;
		case "5":
			return 5;
		case "6":
			return 6;
		case "7":
			return 7;
		case "8":
			return 8;
		case "9":
			return 9;
		case "A":
			return 10;
		case "a":
			return 10;
		case "B":
			return 11;
		case "b":
			return 11;
		case "C":
			return 12;
		case "c":
			return 12;
		case "D":
			return 13;
		case "d":
			return 13;
		case "E":
			return 14;
		case "e":
			return 14;
		case "F":
			return 15;
		case "f":
			return 15;
		default:
			return 0;
		}
		
	}
	
}
