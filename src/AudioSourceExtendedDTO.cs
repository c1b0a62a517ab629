/*
 * Carries playback settings that AudioSourceExtended.Play(AudioSourceExtendedDTO) copies before
 * playing; that method never reads playOnAwake.
 */
using UnityEngine;

public class AudioSourceExtendedDTO : Object
{
	public bool mustLoop   			= false;
	public bool playOnAwake 		= false;

	public float fadeInTime 		;
	public float fadeOutTime 		;
	public float startDelayTime 	;
	public AudioClip clip;
	
	public float volume = 1;
	public float pitch 	= 1;
	
	public System.Action<bool> onCompleteReceiver;

	public bool onCompleteRequired = true;
	
}
