using UnityEngine;

public class AudioSourceExtended : MonoBehaviour
{
	public bool mustLoop   			= false;
	public bool playOnAwake 		= false;
	public bool IsPlaying			;

	public float fadeInTime 		;
	public float fadeOutTime 		;
	public float startDelayTime 	;
	public AudioClip clip;
	
	private AudioSource audioPlayer;

	public float volume = 1;
	public float pitch 	= 1;
	
	public System.Action<bool> onCompleteReceiver;
	private bool mustCalculateDelay;
	private bool mustCalculateCompleted;
	private float delayTimeMax;

	public bool onCompleteRequired = true;

	/*--------------------- INITIALIZE ---------------------*/	
	
	void Awake(){

		audioPlayer = gameObject.AddComponent<AudioSource>();
		
		audioPlayer.playOnAwake = false;
		if(audio != null){
			audioPlayer.clip = clip;			
		}
		audioPlayer.pitch = pitch;
		audioPlayer.loop = mustLoop;
		audioPlayer.volume = volume;
		
	}
	
	public void Start(){
		if( playOnAwake ){
			if( startDelayTime > 0 ){
				PlayDelayed( startDelayTime );
			}else{
				Play();
			}
		}
	}
	
	
	/*--------------------- PUBLIC ---------------------*/	
	
	public void PlayDelayed( float delayTime ){
		delayTimeMax = Time.time + delayTime;
		mustCalculateDelay = true;
		enabled = true;
		IsPlaying = true;
		
	}
	



	// Play overload that allows passing a DTO class with all properties needed to play an AUDIOCLIP
	// Clears all audio properties and copy all passed contents to set the AUDIOCLIP up for proper playing
	// Clears the onComplete receiver when ommited or if the SetProperties() bypasses it

	public void Play( AudioSourceExtendedDTO DTO){
		audioPlayer.Stop();
		audioPlayer.clip 					= DTO.clip;
		audioPlayer.pitch 					= DTO.pitch;
		audioPlayer.loop 					= mustLoop = DTO.mustLoop;
		audioPlayer.volume 					= volume = DTO.volume;
		onCompleteRequired					= DTO.onCompleteRequired;
		
		fadeInTime = DTO.fadeInTime;
		fadeOutTime = DTO.fadeOutTime;		
		startDelayTime 						= DTO.startDelayTime;
		
		if(DTO.onCompleteReceiver != null){
			onCompleteReceiver = DTO.onCompleteReceiver;
		}else{
			onCompleteReceiver = null;
		}
		
		if( startDelayTime > 0 ){
			PlayDelayed( startDelayTime );
		}else{
			Play();
		}		
	}
	
	// Standard Play formula drawing information from within the UnityEngine.AudioClip
	// onCompleteReceiver is not cleared here - since its assumed you want to call that request when the PLAYED AUDIO CLIP is done
	public void Play(){
		if( fadeInTime > 0){
			//Fade In
			audioPlayer.volume = 0;
			audioPlayer.Play();
			Holoville.HOTween.HOTween.To(audioPlayer,fadeInTime,new Holoville.HOTween.TweenParms().Prop("volume", volume) );
		}else{
			audioPlayer.volume = volume;
			audioPlayer.Play();
		}

		IsPlaying = true;

		if( onCompleteRequired ){
			if( !mustLoop ){
				mustCalculateCompleted = true;
				enabled = true;
			}else{
				Debug.Log ("AudioClipExtended cannot have 'onCompleteRequired' set to true while it also has 'mustLoop' set to true");
			}
		}

	}

	public void Stop(){
		mustCalculateCompleted = false;
		if( fadeOutTime > 0 ){
			Holoville.HOTween.HOTween.To(audioPlayer,fadeOutTime,new Holoville.HOTween.TweenParms()
			                                .Prop( "volume", 0)
			                                .OnComplete(AudioCompleted) 
			                                );	
		}else{
			audioPlayer.Stop();
			AudioCompleted();
		}
	}
	
	private void AudioCompleted(){
		audioPlayer.Stop();
		IsPlaying = false;
		if(onCompleteReceiver != null){
			onCompleteReceiver(true);
		}
	}
	
	void Update(){
		if( mustCalculateCompleted ){
			if( !audioPlayer.isPlaying ){
				AudioCompleted();
				mustCalculateCompleted = false;
				if( !mustCalculateDelay ){
					enabled = false;
				}
			}
		}
		
		if( mustCalculateDelay ){
			if( Time.time > delayTimeMax ){
				mustCalculateDelay = false;
				Play();
				enabled = mustCalculateCompleted;
			}
		}
		
	}	
	
	
}
