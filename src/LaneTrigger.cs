/*
 * Forwards each pass through this lane to the controller, which assigns itself in its Awake.
 */
using UnityEngine;

public class LaneTrigger : MonoBehaviour
{
	public LaneTriggerController laneTriggerController;
	private GameObject GOCache;
	
	private void Awake()
	{
		GOCache=gameObject;
	} 
	
	private void OnTriggerEnter (Collider collision) {
			laneTriggerController.Trigger(GOCache);	
	}

}
