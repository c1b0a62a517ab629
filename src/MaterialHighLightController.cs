/*
 * Highlights a renderer in one of two ways: statically, by swapping in an assigned material, or by
 * blinking a copy of its material whose color HOTween tweens from white to grey. Build must run
 * before Blink or Highlight, and Start calls it only if it has not run yet. One tween is created
 * on the first Blink and then reused, being restarted or re-parameterised on later calls.
 * ValidateCurrentHighlight reapplies whichever mode was last requested.
 */
using UnityEngine;




public class MaterialHighlightController : MonoBehaviour
{
	private Material currentMaterial;
	private Material animateHighlightMaterial;
	public Material staticHighlightMaterial;

	public Shader animateHighlightMaterialShader;
	private Renderer rendererCache;

	private Color highLightColor = new Color(1,1,1);
	private Color defaultColor = new Color(0.5f,0.5f,0.5f);
	
	private Holoville.HOTween.TweenParms tweenParamsOnce = new Holoville.HOTween.TweenParms();
	private Holoville.HOTween.TweenParms tweenParamsYoYo = new Holoville.HOTween.TweenParms();
	private Holoville.HOTween.Tweener tweenReferenceMotion;
	private float currentAnimateTime = 0.3f;

	public GameObject targetGO;

	private bool isLoopingTween;
	private bool hasTween;
	public bool isHighLighted;
	public bool isBlinkHighLighted;
	private bool isBuilt;

	public void Start()
	{
		if(!isBuilt){
			Build();
		}
	}
	
	public void Build () {

		// The shader is found by name. The animated material copies the original shared material's
		// properties, and only its shader is replaced.
		animateHighlightMaterialShader = Shader.Find("Unlit/Unlit-Color-Double");
		if(targetGO == null){
			targetGO = gameObject;
		}
		rendererCache = targetGO.GetComponent<Renderer>();
		currentMaterial = rendererCache.sharedMaterial;
		animateHighlightMaterial = new Material(currentMaterial);
		animateHighlightMaterial.shader = animateHighlightMaterialShader;


		// Setup TWEENS
		// Tween for BLINKING ONCE		
		tweenParamsOnce.Prop("color",defaultColor);
		tweenParamsOnce.OnComplete(AnimationComplete);
		// AutoKill(false) keeps a finished tween alive, so tweenReferenceMotion can be restarted
		// or rewound instead of recreated.
		tweenParamsOnce.AutoKill(false);

		// Tween for BLINKING INFINITELY
		tweenParamsYoYo.Prop("color",defaultColor);
		// A loop count of -1 repeats the yoyo endlessly, so the color keeps moving between white
		// and grey until the tween is rewound.
		tweenParamsYoYo.Loops(-1, Holoville.HOTween.LoopType.Yoyo);
		tweenParamsYoYo.AutoKill(false);

		isBuilt = true;
	}

	public void Blink(float animateTime,bool infiniteYoYo){


		animateHighlightMaterial.color = highLightColor;		
		// The renderer now shows the copy. AnimationComplete later restores the original shared
		// material, but only the once tween has that callback.
		rendererCache.material = animateHighlightMaterial;

		if(tweenReferenceMotion == null){

			if(!infiniteYoYo){
				// Create reference for ONCE
				tweenReferenceMotion = Holoville.HOTween.HOTween.To(animateHighlightMaterial,animateTime,tweenParamsOnce);	
			}else{
				// Create reference for INFINITELY
				tweenReferenceMotion = Holoville.HOTween.HOTween.To(animateHighlightMaterial,animateTime,tweenParamsYoYo);	
			}	
			
			isLoopingTween = infiniteYoYo;
			hasTween = true;
		}else{
			// We have a tween reference means we are/were tweening
			if(!infiniteYoYo){
				// The tween is rebuilt only when the loop mode or duration changed. For example,
				// calling Blink(0.3, false) twice restarts the same tween, then Blink(0.5, false)
				// rebuilds it with 0.5.
				if( isLoopingTween != infiniteYoYo || tweenReferenceMotion.duration != animateTime ){
					//Reset and change tween based on NEW animation time
					tweenReferenceMotion.ResetAndChangeParms(Holoville.HOTween.TweenType.To,animateTime,tweenParamsOnce);
				}else{
					tweenReferenceMotion.Restart();
				}
			}else{
				if( isLoopingTween != infiniteYoYo || tweenReferenceMotion.duration != animateTime ){
					//Reset and change tween based on NEW animation time
					tweenReferenceMotion.ResetAndChangeParms(Holoville.HOTween.TweenType.To,animateTime,tweenParamsYoYo);
				}else{
					tweenReferenceMotion.Restart();
				}
			}
			isLoopingTween = infiniteYoYo;
		}
	}

	public void BlinkHighLight(float animateTime){
		currentAnimateTime = animateTime;
		isBlinkHighLighted = true;
		Blink(animateTime,true);
	}
	/// <summary>
	/// Clearing isBlinkHighLighted here makes ValidateCurrentHighlight reapply the static state
	/// rather than the blink.
	/// </summary>
	public void Highlight(bool makeActive){
		

		if( hasTween ){
			// Any existing blink tween is rewound before the renderer is given the static or the
			// original shared material.
			tweenReferenceMotion.Rewind();
		}
		isBlinkHighLighted = false;
		isHighLighted = makeActive;
		if(isHighLighted){
			rendererCache.sharedMaterial = staticHighlightMaterial;
		}else{
			rendererCache.sharedMaterial = currentMaterial;
		}
	}

	public void ValidateCurrentHighlight(){
		if(isBlinkHighLighted){
			BlinkHighLight(currentAnimateTime);
		}else{
			Highlight(isHighLighted);
		}
	}
	public void AnimationComplete(){
		rendererCache.sharedMaterial = currentMaterial;
	}
}
