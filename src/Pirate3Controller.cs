/*
 * Plays a fright animation on each LAUNCH_BALL event, then crossfades back to sleeping in the
 * chair. The component enables itself only while the fright clip runs, so Update polls playback
 * just during that time.
 */
using UnityEngine;
public class Pirate3Controller : MonoBehaviour
{
	public Transform transformCache;
	public Animation animationCache;

	private void Awake()
	{
		transformCache = transform;
		animationCache = GetComponent<Animation>();
		animationCache["fright_awake"].wrapMode = WrapMode.Once;
	}
	private void Start()
	{
		EventManager.gameEvent += OnGameEvent;
		enabled = false;
	}

	private void OnDestroy()
	{
		EventManager.gameEvent -= OnGameEvent;
	}
	public void OnGameEvent(EventForGame eventFormGame)
	{
		if (eventFormGame.eventType == Constants.GameEvents.LAUNCH_BALL)
		{
			FrightAwake();
		}
	}
	public void FrightAwake()
	{
		animationCache.Play("fright_awake");
		enabled = true;
	}
	void Update()
	{
		if(animationCache.IsPlaying("fright_awake") == false)
		{
			animationCache.CrossFade("sleep_in_chair");
			enabled = false;
		
		}
	}
}
