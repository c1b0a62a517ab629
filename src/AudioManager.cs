/*
 * Keeps two fixed pools of audio components on one object that survives scene loads, and plays
 * each request on the first idle slot of the matching pool. Every static method relies on OnEnable
 * having already filled the shared static fields.
 */
using UnityEngine;

public class AudioManager : ScriptableObject {
	private static AudioSourceExtended[] audioChannels = null;
	private static AudioSource[] oneShotAudioChannels = null;
	private static GameObject audioManager = null;

	/// <summary>
	/// Read only in OnEnable, so changing it afterwards does not resize the pools.
	/// </summary>
	public static int channelsMax = 16;
	public static int oneShotchannelsMax = 8;

	
	// Use this for initialization
	public void OnEnable() {
		audioChannels = new AudioSourceExtended[channelsMax];
		oneShotAudioChannels = new AudioSource[oneShotchannelsMax];

		audioManager = new GameObject("audioManager");
		DontDestroyOnLoad(audioManager);

		for(int i = 0; i < channelsMax; ++i){
			audioChannels[i] = audioManager.AddComponent<AudioSourceExtended>();
		}

		for(int i = 0; i < oneShotchannelsMax; ++i){
			oneShotAudioChannels[i] = audioManager.AddComponent<AudioSource>();
		}
	}

	public static void PlayAudio(AudioSourceExtendedDTO DTO) {
		// Scans in order; with all 16 channels busy, the request is dropped silently.
		foreach(AudioSourceExtended channel in audioChannels){
			if(channel.IsPlaying == false){
				channel.Play(DTO);
				return;
			}
		}
	}
	
	public static void PlayAudioOneShot(AudioClip clip) {
		foreach(AudioSource channel in oneShotAudioChannels){
			if(channel.isPlaying == false){
				channel.clip = clip;
				channel.Play();
				return;
			}
		}
	}

	public static AudioSource GetDedicatedAudioChannel() {
		// Each call adds a new component outside the pools, so neither play method ever picks it.
		return audioManager.AddComponent<AudioSource>();
	}
	
	public static AudioSourceExtended GetDedicatedAudioExtendedChannel() {
		return audioManager.AddComponent<AudioSourceExtended>();
	}
}
