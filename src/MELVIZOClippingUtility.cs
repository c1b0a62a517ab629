/*
 * Pushes the clip rectangle of the MELVIZODisplay on the same object into the shaders of every
 * child sprite and text, so they clip against it while rendering. create caches that display and
 * must run before Invalidate.
 */
using UnityEngine;

public class MELVIZOClippingUtility : MonoBehaviour {
	public MELVIZODisplay display;
	public Transform transformCache;
	public MELVIZOClippingUtility() : base(){
	}

	public void create(){
		transformCache = transform;
		display = gameObject.GetComponent<MELVIZODisplay>();
		Invalidate();
	}

	public void applyClipping(){
		//clipping is now done while rendering
	}

	public void Invalidate(){
		display.calculateViewportRect();
		applyClipping();

		Shader s = Shader.Find("Unlit/Unlit-Color-Alpha-Clip");
		MELVIZOSprite[] children = gameObject.GetComponentsInChildren<MELVIZOSprite>();
		for(var i = 0; i < children.Length; i++){
			// Sprites get their own material instance through material, while the texts below
			// change sharedMaterial, which affects every renderer that uses it.
			children[i].rendererCache.material.shader = s;
			children[i].rendererCache.material.SetVector("_Clip", display.viewportSpaceVector);
		}

		s = Shader.Find("Unlit/Unlit-Color-Alpha-Clip-Text");
		MELVIZOText[] children2 = gameObject.GetComponentsInChildren<MELVIZOText>();
		for(var i = 0; i < children2.Length; i++){
			children2[i].rendererCache.sharedMaterial.shader = s;
			children2[i].rendererCache.sharedMaterial.SetVector("_Clip", display.viewportSpaceVector);
		}
	}
}
