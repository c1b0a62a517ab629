using System.Collections;
using UnityEngine;

public class PinBallBall : MonoBehaviour
{
    public MenuTemp menu;
    private Rigidbody rigidBodyCache;
    private TrailRenderer trail;
    public float trailVelocityMin = 150;
    public float ballAudioMin = 30;
    public AudioClip ballRolling;
    public AudioClip ballSteelSliding;
    private AudioSource sfxChannel;
    private float currentAudioVolume;
    private bool enableTrail;
    private float bumpForce = 2;
    private Vector3 bumpDirectionHorizontal = new Vector3(1, 0, 0);
    private Vector3 bumpDirectionVertical = new Vector3(0, 0, 1);
    private float pauseballTimeMax;
    private bool isBallPaused;
    private EventForGame gameEvent = new EventForGame();
	
	private void Awake()
	{
		//disable the script since awake should always preceed onEnable
		//This script is enabled from within the LaunchBall function
		enabled = false;
		
		trail = gameObject.GetComponent<TrailRenderer>();
		trail.enabled = false;

		rigidBodyCache = rigidbody;

		//we will never want these to wake up within the script
		//as this will interfer with internal physics pausing
		rigidbody.Sleep();
		rigidbody.sleepAngularVelocity = 0;
		rigidbody.sleepVelocity = 0;
	}
	
	public void Initialize()
	{
        sfxChannel = AudioManager.GetDedicatedAudioChannel();
        sfxChannel.loop = true;
		sfxChannel.clip = ballRolling;
		sfxChannel.volume = currentAudioVolume;

		SetBallActivation(false);
	}

	public void PauseBall(float pauseTime)
    {
        sfxChannel.Stop();
		rigidbody.Sleep();
		pauseballTimeMax = Time.time + pauseTime;
		isBallPaused = true;
	}
	public void SetPositionOutsidePhysics(Vector3 newPosition)
	{
		StartCoroutine(SetPositionOutsidePhysicsDelay(newPosition));
	}
	public IEnumerator SetPositionOutsidePhysicsDelay(Vector3 newPosition)
	{
		yield return new WaitForEndOfFrame();
		transform.position = newPosition;
		rigidbody.Sleep();
	}

	void Update()
    {
        if (isBallPaused)
        {
			if (Time.time > pauseballTimeMax)
			{
				isBallPaused = false;
                sfxChannel.Play();
				rigidbody.WakeUp();
			}
			else
			{
				return;
			}
        }
        //calculate current velocity once for both trail and audio
        float currentVelocity = rigidBodyCache.velocity.sqrMagnitude;

        //sound updates
	    if (currentVelocity > ballAudioMin)
	    {
	        currentAudioVolume += 0.1f;

	        if (currentAudioVolume > 1)
	        {
	            currentAudioVolume = 1;
	        }
	    }
	    else
	    {
	        currentAudioVolume -= 0.1f;

	        if (currentAudioVolume < 0)
	        {
	            currentAudioVolume = 0;
	        }
	    }
        sfxChannel.volume = currentAudioVolume;

		//trail updates
		if (currentVelocity > trailVelocityMin)
		{
			if (enableTrail == false)
			{
				enableTrail = true;
				trail.enabled = true;
			}
		}
		else if (enableTrail)
		{
			{
				enableTrail = false;
				trail.enabled = false;
			}
		}

    }

	public void SetBallActivation(bool makeActive)
	{
		enabled = makeActive;
		gameObject.active = makeActive;

		if (makeActive == false)
		{
			sfxChannel.Stop();
			rigidbody.Sleep();
		}
		else
		{
			//in case there wasn't enough time to trigger the fadeIN 
			sfxChannel.Play();
		}
	}

	public void HabiTrailCollision(bool EnterExit)
    {
        if(EnterExit)
        {
			sfxChannel.clip = ballSteelSliding;
            sfxChannel.Play();
        }
        else
        {
            sfxChannel.clip = ballRolling;
            sfxChannel.Play();
        }
    }

    //Due to complications dealing with physics, you should rarely use Nudge,
    //put it on a flipper and see if you can get a consistent bump in games
    //without getting weird velocities
    public void NudgeHorizontal(float polarity)
    {
        rigidBodyCache.AddForce(bumpDirectionHorizontal * polarity * bumpForce, ForceMode.Impulse);
    }
    public void NudgeVertical(float polarity)
    {
        rigidBodyCache.AddForce(bumpDirectionVertical * polarity * bumpForce, ForceMode.Impulse);
    }

    public void LaunchBall(BallLauncher launcher)
    {
        rigidbody.velocity = Vector3.zero;
        transform.position = launcher.positionCache;

        SetBallActivation(true);
        rigidbody.WakeUp();
        rigidbody.AddForce(launcher.launchVector, ForceMode.Impulse);
        gameEvent.eventType = Constants.GameEvents.ACTIVE_BALL;
		gameEvent.gameObjectReference = gameObject;
		EventManager.dispatchGameEvent(gameEvent);

    }
}
