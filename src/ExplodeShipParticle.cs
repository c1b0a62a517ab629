/*
 * Caches the ParticleSystem on its own GameObject at Start.
 */
using UnityEngine;

public class ExplodeShipParticle : MonoBehaviour {

	public ParticleSystem emitter;
	
	private void Start(){
		emitter = gameObject.GetComponent<ParticleSystem>();
	}
}
