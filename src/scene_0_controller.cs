/*
 * Chains an intro sequence through HOTween completion callbacks. Start tweens a dummy field for
 * 0.6 seconds as a timer before the logo animation. Outro plays sped-up speech, switches to the
 * pirate camera and fades the plane out into Animate2. Animate2 fires the pirate attack at 2.5
 * seconds and Animate3 at 3.6 seconds. Animate3 fades back to opaque, and Animate4 kills all
 * tweens and loads scene 1.
 */
using UnityEngine;
using Holoville.HOTween;

public class Scene_0_Controller : MonoBehaviour
{
	public BribeTroLogoSquares logo3D;
	public GameObject pirateCamera;
	public GameObject fadePlane;
	public GameObject fadeText;
	private Color FadeIn = new Color(0f, 0f, 0f, 1f);
	private Color FadeOut = new Color(0f, 0f, 0f, 0f);
	private Color PirateColor = new Color(0.95f, 0.95f, 0.95f, 1f);
	public float animate2Timer;
	public float animate2Timer2;
	private int sceneIDToLoad;
	public AudioClip speech_1;
	public Transform totugaTalesLogo;
	public Transform totugaTalesLogo2;
	public Light pirateLight;
	public Pirate4Controller pirateController;
	public float startDelay;
	
	// Use this for initialization
	void Start (){
		// startDelay is tweened only to get a completion callback; its value is not read.
		HOTween.To( this, 0.6f, new TweenParms().Prop("startDelay", 10 ).OnComplete( OnStartDelay ) );
		logo3D.Prep();
	}
	
	public void OnStartDelay(){
		logo3D.Animate1();
	}
	
	public void Outro(){
		AudioSource audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.pitch = 1.75f;
		audioSource.clip = speech_1;
		audioSource.Play();
		
		sceneIDToLoad = 1;
		pirateCamera.active = true;
		Camera.main.gameObject.active=false;
		fadeText.active = false;
		
		// Tweening sharedMaterial changes the material asset itself, so every renderer using it
		// fades too.
		HOTween.To( fadePlane.renderer.sharedMaterial, 0.5f, new TweenParms().Prop("color", FadeOut).Delay(0.5f).OnComplete(Animate2));
		Vector3 p = totugaTalesLogo.position;
		p.y += 2f;
		// From animates from 2 units above back to the logo's current position, and the second
		// logo from 2 units below.
		HOTween.From( totugaTalesLogo, 5f, new TweenParms().Prop("position", p));
		
		p = totugaTalesLogo2.position;
		p.y -= 2f;
		HOTween.From( totugaTalesLogo2, 5f, new TweenParms().Prop("position", p));
		
		HOTween.To( pirateController._renderer.sharedMaterial, 2f, new TweenParms().Prop("color", PirateColor).Delay(1.5f).Ease(EaseType.Linear));
	}
	
	public void Animate2(){
		fadePlane.active = false;
		// Both dummy tweens wait 2 seconds, so AnimatePirate fires at 2.5 seconds and Animate3 at
		// 3.6 seconds.
		HOTween.To( this, 0.5f, new TweenParms().Prop("animate2Timer2", 100 ).Delay(2).OnComplete(AnimatePirate));
		HOTween.To( this, 1.6f, new TweenParms().Prop("animate2Timer", 100 ).Delay(2).OnComplete(Animate3));
	}
	
	public void AnimatePirate(){
		
		pirateController.Attack();
	}
	
	public void Animate3(){
		fadePlane.active = true;
		// The plane moves under the pirate camera and onto the Direct_lighting layer before fading
		// in.
		fadePlane.transform.parent = pirateCamera.transform;
		fadePlane.layer = LayerMask.NameToLayer("Direct_lighting");
		HOTween.To( fadePlane.renderer.sharedMaterial, 2.2f, new TweenParms().Prop("color", FadeIn).OnComplete(Animate4));
	}
	
	public void Animate4(){
		// Kills every running tween before the scene load.
		Purge();
		Application.LoadLevel (sceneIDToLoad);
	}
	
		
	public void Purge(){
		HOTween.Kill();
	}
}
