/*
 * On Awake, adds each inspector font to a static name-keyed dictionary, keeping the first font
 * seen for each name. getFont returns null for unknown names.
 */
using UnityEngine;
using System.Collections.Generic;

public class FontManager : MonoBehaviour
{
	public Font[] fontCache = new Font[0];

	public static Dictionary<string, Font> fonts = new Dictionary<string, Font>();


	void Awake(){
		foreach(Font font in fontCache){
			if(fonts.ContainsKey(font.name) == false){
				fonts.Add(font.name,font);
			}
		}
	}

	
	public static Font getFont(string fontName){
		Font retFont;
		if(fonts.TryGetValue(fontName, out retFont)){
			return retFont;
		}else{
			return null;
		}
	}
}
