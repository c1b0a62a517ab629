/*
 * Wraps the MaterialHighlightController on the same object, which Awake builds, and forwards blink
 * and highlight calls to it. Items compare by world Z position.
 */
using UnityEngine;
using System;

public class TableLightEmittingItem : MonoBehaviour, IComparable<TableLightEmittingItem> 
{
	private Transform transformCache;
	private MaterialHighlightController materialAnimator;

	public float PositionZ {
		get {
			return transformCache.position.z;
		}
	}
	
	public int CompareTo(TableLightEmittingItem other)
	{
		// Reversed comparison sorts by descending Z: items at z=5 and z=2 sort as 5, then 2.
		return (other.PositionZ).CompareTo(this.PositionZ);
	}

	void Awake () 
	{
		transformCache = transform;
		
		materialAnimator = gameObject.GetComponent<MaterialHighlightController>();
		materialAnimator.Build();
	}

	public void Blick(float animateTime, bool infiniteYoYo = false){
		materialAnimator.Blink(animateTime, infiniteYoYo);
	}

	public void BlinkHighLight(float animateTime){
		materialAnimator.BlinkHighLight(animateTime);
	}

	public void Highlight(bool makeActive){
		materialAnimator.Highlight(makeActive);
	}

	public void ValidateCurrentHighlight(){
		materialAnimator.ValidateCurrentHighlight();
	}
}
