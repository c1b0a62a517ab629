/*
 * Serves as the base for input controllers that ProcessManager runs each frame through IProcess.
 * Process is empty here and is virtual for subclasses. The Fire methods forward an InputEventDTO
 * to their event's subscribers and do nothing when none are attached.
 */
using UnityEngine;

public class InputControllerBase : MonoBehaviour, IProcess
{
	public delegate void ChangedEventHandler( InputEventDTO inputEvent );
	public event ChangedEventHandler screenInputEvent;
	public event ChangedEventHandler peripheralInputEvent;

	public InputEventDTO inputEventDTO;

	public bool interpretScreenInput = true;
	public bool interpretPeripheralInput = true;




	public virtual void Process(){


	}
	public void FireScreenInputEvent(InputEventDTO inputEvent){
		if(screenInputEvent != null){
			screenInputEvent(inputEvent);	
		}
		
	}
	
	public void FirePeripheralInputEvent(InputEventDTO inputEvent){
		if(peripheralInputEvent != null){
			peripheralInputEvent(inputEvent);	
		}
		
	}
}
