/*
 * On any trigger entry, passes isStartStop to the CamTrackComponent that linked itself here during
 * its Awake.
 */
using UnityEngine;

public class CamTrackTrigger : MonoBehaviour
{
	public bool isStartStop = true;

	public CamTrackComponent camTrackComponent;

	private void Awake()
	{
		
	}
	
	private void OnTriggerEnter()
	{
		camTrackComponent.Track(isStartStop);
	}
}
