/*
 * Captures its position and a launch vector of launchForce along its forward axis once in Awake,
 * and plays an optional sound plus a particle burst on request.
 */
using UnityEngine;

public class BallLauncher : MonoBehaviour
{
	public AudioClip sfx;
	public float launchForce = 20.0f;
	
	private ParticleSystem emitter;
	
	public Vector3 positionCache;
	
	public Vector3 launchVector;
	
	
	private void Awake()
	{
		positionCache = transform.position;
		
		emitter = gameObject.GetComponent<ParticleSystem>();
		
		launchVector = transform.forward*launchForce;
	}
	
	public void PlayEffects()
	{
		if(sfx)AudioManager.PlayAudioOneShot(sfx);
		emitter.Play();
	}

}
