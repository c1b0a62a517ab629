/*
 * Drives a flipper with a motorised hinge. Start builds the joint, its limits and two motors, and
 * Animate swaps between the up motor and the return motor.
 */
using UnityEngine;

public class FlipperCapsule : MonoBehaviour
{
	private HingeJoint joint;
	private JointMotor jointMotor1;
	private JointMotor jointMotor2;
	private JointLimits limits;
	public KeyCode keyCode;
	public float targetVelocity=2500; //the speed at which the flipper moves towards its target position, to reverse the rotation set the targetVelocity to a negative number.
	public float rotationMax=70;
	public float force=300;
	public float rotationPolarity=1 ;

	public Rigidbody connectedBody;
	private bool currentActive;
	
	public AudioClip sfx;
	
	private void Start () {
				
		// Raised so the motor's high target velocity is not capped by the default angular-velocity
		// limit.
		rigidbody.maxAngularVelocity=10000f;
		
		joint=gameObject.AddComponent<HingeJoint>();		
		joint.connectedBody=connectedBody;
		joint.axis=Vector3.up;
		
		jointMotor1=joint.motor;
		jointMotor1.freeSpin=false;
		jointMotor1.force= force;
		jointMotor1.targetVelocity=targetVelocity*rotationPolarity;
		
		// JointMotor is a struct, so each copy is set up separately and only takes effect when
		// assigned to joint.motor.
		jointMotor2=joint.motor;
		jointMotor2.freeSpin=false;
		jointMotor2.force= force;
		// Example: targetVelocity 2500 with polarity -1 gives -2500 for the up motor and 2500 for
		// the return motor.
		jointMotor2.targetVelocity=(targetVelocity*-1)*rotationPolarity;
		
		float minMaxValue=(rotationMax*rotationPolarity);
		limits=joint.limits;
		// Keeps min below max: rotationMax 70 with polarity -1 gives limits of -70 to 0.
		if(minMaxValue<0)
		{
			limits.min=minMaxValue;
			limits.max=0;
		}
		else
		{
			limits.min=0;
			limits.max=minMaxValue;
		}
		
		limits.minBounce=0;
		limits.maxBounce=0;
		
		joint.limits=limits;
		joint.useLimits=true;
		
		rigidbody.centerOfMass=Vector3.zero;
		// Starts on the return motor so the flipper rests against its limit.
		joint.motor=jointMotor2;
		joint.useMotor=true;
		

	}
	
	public void Animate(bool makeActive)
	{	
		// Repeated calls with the same state do nothing, so the sound plays once per press.
		if(currentActive!=makeActive)
		{
			currentActive=makeActive;
		
			if(currentActive)
			{
				joint.motor=jointMotor1;
				AudioManager.PlayAudioOneShot(sfx);
			}
			else
			{
				joint.motor=jointMotor2;
			}
		}
	}
}
