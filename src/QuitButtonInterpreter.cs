/*
 * Calls Application.Quit on a click; Unity ignores that call in the editor.
 */
using UnityEngine;

public class QuitButtonInterpreter : MELVIZOInputInterpreterBase
{
	void Start()
	{
		create();
	}
	
	public override void InputEvents(InputVO inputData)
	{
		gestureInterpreter.Interpret(inputData);
		
		if(gesture.type == Gesture.GestureType.CLICK)
		{
			Application.Quit();
		}
	}

}
