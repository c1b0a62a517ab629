/*
 * On enable, adds a TouchInput controller if touch is supported and MouseKeyboardInput otherwise,
 * exposes it statically and registers it with ProcessManager.
 */
using UnityEngine;
public class InputManager : MonoBehaviour
{

	public static InputControllerBase inputController;

	void OnEnable(){
		inputController = Input.touchSupported ? gameObject.AddComponent<TouchInput>() : gameObject.AddComponent<MouseKeyboardInput>();
		ProcessManager.processItems.Add(inputController);
	}
}
