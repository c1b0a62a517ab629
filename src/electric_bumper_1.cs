/*
 * Kicks a colliding rigidbody with an instant velocity change when impact speed falls inside a
 * band. With bumpTimeMax above zero, the collision starts a timer and Update fires the kick once
 * it expires. If a proximity trigger exists, the kick then happens only while something is still
 * detected. The force is randomised between 86% and 100% of bumpForce and pushed along either the
 * reversed contact normal or a fixed bumpDirection.
 */
using UnityEngine;

public class electric_bumper_1 : MonoBehaviour
{
	public float bumpVelocityMinimum = 6;
	public float bumpVelocityMaximum = 35;
	public float bumpForce = 12;
	private bool isTimingBump;
	private float bumpTimeStart;
	public float bumpTimeMax;
	private Vector3 bumpNormal;
	private Rigidbody collisionRigidbody;
	public bool useBumpForceVarient = true;
	private float bumpForceVarient;
	private Color defaultColor;
	private bool hasMaterialAnimator;
	private MaterialHighlightController materialAnimator;
	public Constants.GameEvents eventType;
	private EventForGame gameEvent = new EventForGame();
	private float magnitude;
	public Vector3 bumpDirection = Vector3.zero;
	public bool usebumpDirection;
	private bool requireBumpDelay;
	
	private bool hasProximityTrigger;
	public float proximityTriggerDistance;
	private GameObject proximityGO;
	private CapsuleCollider proximityCollider;
	private CapsuleCollider contactCollider;
	private TriggerBasic proximityColliderScript;
	public AudioClip sfx;
	
	
	// Use this for initialization
	void Awake () {
		
		// Computed once in Awake. Example: bumpForce 12 gives a lower bound of 10.32, and later
		// changes to bumpForce do not update it.
		bumpForceVarient = bumpForce * 0.86f;
		
		materialAnimator = gameObject.GetComponent<MaterialHighlightController>();
		if( materialAnimator != null ) hasMaterialAnimator = true;
		
		// An eventType of NONE makes DoBump skip the dispatch.
		gameEvent.eventType = eventType;
		
		if( bumpTimeMax > 0 ){
			requireBumpDelay = true;
		}
		
		// A CapsuleCollider on this object supplies the proximity trigger's size.
		contactCollider = gameObject.GetComponent<CapsuleCollider>();
		
		if( proximityTriggerDistance > 0 ){
			hasProximityTrigger = true;
		}
		
		if( hasProximityTrigger ){
			proximityGO = new GameObject("proximityGO");
			proximityColliderScript= proximityGO.AddComponent<TriggerBasic>();
			proximityGO.transform.parent = this.transform;
			proximityGO.transform.localPosition = Vector3.zero;
			proximityGO.transform.localRotation = Quaternion.identity;
			proximityGO.layer = this.gameObject.layer;
			proximityGO.isStatic = true;
			proximityCollider = proximityGO.AddComponent<CapsuleCollider>();
			proximityCollider.isTrigger = true;
			proximityCollider.height = contactCollider.height;
			// Radius scales the contact radius. Example: 0.5 × 1.5 gives 0.75.
			proximityCollider.radius = contactCollider.radius * proximityTriggerDistance;
		}
		
	}
	
	void OnCollisionEnter( Collision collision ) {
		// Stores the reversed first-contact normal and the rigidbody for DoBump, which may run
		// later from Update.
		bumpNormal = collision.contacts[0].normal * -1;
		collisionRigidbody = collision.rigidbody;
		
		magnitude = collision.relativeVelocity.magnitude;
		// Both bounds are strict: with 6 and 35, an impact of exactly 6 does nothing.
		if( magnitude > bumpVelocityMinimum && magnitude < bumpVelocityMaximum ){
			if( requireBumpDelay ){
				// A new collision during the delay restarts the timer and replaces the stored
				// rigidbody and normal.
				bumpTimeStart = Time.time;
				isTimingBump = true;
			}else{
				DoBump();
			}
		}
	}
	
	void Update(){
		if( isTimingBump && Time.time - bumpTimeStart > bumpTimeMax ){
			isTimingBump = false;
			if( hasProximityTrigger ){
				if( proximityColliderScript.proximityDetected ){
					DoBump();
				}
			}else{
				DoBump();
			}
		}
	}
	
	private void DoBump(){
		if( eventType != Constants.GameEvents.NONE ){
			EventManager.dispatchGameEvent( gameEvent );
		}
		float bf = bumpForce;
		if( useBumpForceVarient ){
			bf = Random.Range(bumpForceVarient, bumpForce );
		}
		
		if(usebumpDirection){
			collisionRigidbody.AddForce ( bumpDirection * bf, ForceMode.VelocityChange );
		}else{
			collisionRigidbody.AddForce ( bumpNormal * bf, ForceMode.VelocityChange );
		}
		
		if( hasMaterialAnimator ){
			materialAnimator.Blink(0.3f, false );
		}
		
		AudioManager.PlayAudioOneShot(sfx);
		// Clears the stored body once it has been kicked.
		collisionRigidbody = null;
	}
	
}
