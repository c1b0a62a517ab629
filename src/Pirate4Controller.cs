/*
 * Holds a pirate that can play a sword attack on demand. Awake tints the shared material of the
 * first renderer found on it or its children to opaque black, which affects every object sharing
 * that material.
 */
using UnityEngine;
public class Pirate4Controller : MonoBehaviour
{
	public Transform transformCache;
	public Animation animationCache;
    public Renderer _renderer;

	private void Awake()
	{
		transformCache = transform;
		animationCache = GetComponent<Animation>();
        _renderer = gameObject.GetComponentInChildren<Renderer>();
        _renderer.sharedMaterial.color = new Color(0, 0, 0, 1);
	}
	
	public void Attack()
	{
		animationCache.CrossFadeQueued("sword_attack_1_v1", 0.3f, QueueMode.PlayNow);
	}
}
