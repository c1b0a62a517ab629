/*
 * Makes an object's material pulse toward white and, if mustAnimateTransform is set, bob 0.3 units
 * along its up axis, using HOTween yoyo loops that each start after a random 0–5 s delay so copies
 * fall out of step.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class ArrowBlink : MonoBehaviour
{
	private Color whiteColor = new Color(1,1,1,1);
	
	private Color defaultColor;

	private Tweener tweenReferenceMotion;
	
	private TweenParms tweenParamsMotion = new TweenParms();
	
	public bool mustAnimateTransform = true;
	
	private Material newMaterial;

	private void Awake()
	{
		// Reading Renderer.material gives this object its own material instance, so the color
		// tween changes only this object.
		newMaterial = GetComponent<Renderer>().material;
		
		defaultColor = newMaterial.color;
		
		tweenParamsMotion.Prop("color",defaultColor,false);
	}
	
	private void Start()
	{
		HOTween.To(newMaterial,0.3f,new TweenParms().Prop("color",whiteColor).Loops(1000,LoopType.Yoyo).Delay(Random.Range(0,5f)) );


		if(mustAnimateTransform)
		{
			Vector3 target = transform.localPosition;
			Vector3 newProp = transform.TransformDirection(Vector3.up);
			target= target - (newProp* 0.3f);
		
			HOTween.To(transform, 0.6f, new TweenParms().Prop("localPosition", target).Loops(1000,LoopType.Yoyo).Delay(Random.Range(0,5f)));
		}
	}
	
	
}
