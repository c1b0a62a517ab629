using UnityEngine;
public class InputManager : MonoBehaviour
{

	public static InputControllerBase inputController;

	void OnEnable(){
		inputController = gameObject.AddComponent<MouseKeyboardInput>() as InputControllerBase;
		ProcessManager.processItems.Add(inputController);
	}
}
