/*
 * Drives a three-field display item that shows queued score messages one at a time, then falls
 * back to the total score and ball count. Matching events are written into a fixed 20-slot array,
 * and SendToManager hands this item to a DMDManager. Animate shows the slot at the read index and
 * enables Update. Update waits DisplayTime seconds, advances the read index and reports completion
 * to the manager. Once the read index reaches the write index, the queue is rewound and the totals
 * appear.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class DMDTwoTextLine : MonoBehaviour, IDMDItem
{
	public MELVIZOText scoreTextField;
	public MELVIZOText titleTextField;
	public MELVIZOText ballTextField;

	public Constants.GameEvents eventType;

	/// <summary>
	/// Read index: the slot being shown or shown next; only Update advances it.
	/// </summary>
	private int animationQueuedItemsNextIndex;
	/// <summary>
	/// Write index and queue length; 0 means the queue is empty.
	/// </summary>
	private int animationQueuedItemsIndex = 0;

	/// <summary>
	/// Twenty reusable slots. Events that arrive once all are filled are dropped until
	/// purgeAnimationQueue rewinds both indices.
	/// </summary>
	private DMDTwoTextLineVO[] scoreVO = new DMDTwoTextLineVO[20];

	private float DisplayTime = 1.6f;
	private DMDTwoTextLineVO currentVO;

	public DMDManager manager;
	private bool isScoreTallyMode;

	private EventForGame gameEvent = new EventForGame();

	public bool useAnimationQue = true;
	private ApplicationDataDTO DTO;

	void Start()
	{
		for(int i = 0; i < scoreVO.Length; i ++ )
		{
			scoreVO[i] = new DMDTwoTextLineVO();
		}
		
		manager = FindObjectOfType(typeof(DMDManager)) as DMDManager;
		// Registers this item as the manager's default; if no DMDManager exists, this line throws.
		manager.defaultDMDItem = this;

		DTO = ApplicationFactory.DTO;

		EventManager.gameEvent += OnGameEvent;
	
		enabled = false;
	}

	void OnDestroy()
	{
		EventManager.gameEvent -= OnGameEvent;
	}
	
	private void OnGameEvent(EventForGame eventFromGame)
	{
		if(eventFromGame.eventType == Constants.GameEvents.SCORE_TALLY_STARTED)
		{
			isScoreTallyMode = true;
		}
		
		
		// Score Event
		if(eventFromGame.eventType == eventType)
		{
			// Empty queue: slot 0 is filled. Animate resets timeValue when it actually shows the
			// slot.
			if(animationQueuedItemsIndex == 0)
			{
				DMDTwoTextLineVO tmpVO = scoreVO[animationQueuedItemsIndex];
				tmpVO.textLine1 = eventFromGame.data_string_1;
				tmpVO.textLine2 = eventFromGame.data_string_2;
				tmpVO.textLine3 = eventFromGame.data_string_3;
				tmpVO.timeValue = Time.time + DisplayTime;

				animationQueuedItemsIndex ++;

				useAnimationQue = true;
				SendToManager();

			}else if(animationQueuedItemsIndex < scoreVO.Length && eventFromGame.data_string_1 != scoreVO[animationQueuedItemsIndex -1].textLine1)
			{
				// Reached only when there is room and the first line differs from the previous
				// queued item's, so a repeated title is queued only once.
				DMDTwoTextLineVO tmpVO = scoreVO[ animationQueuedItemsIndex];
				tmpVO.textLine1 = eventFromGame.data_string_1;
				tmpVO.textLine2 = eventFromGame.data_string_2;
				tmpVO.textLine3 = eventFromGame.data_string_3;

				animationQueuedItemsIndex ++;

				useAnimationQue = true;
				SendToManager();
			}
		
		}
		
		
		//Score Text Display
		if(eventFromGame.eventType == Constants.GameEvents.DMD_SCORE_TOTAL  || eventFromGame.eventType == Constants.GameEvents.PLAY)
		{
			// Total-score and PLAY events bypass the queue through manager.Animate.
			useAnimationQue = false;
			SendToManager();
		}	
		
		if(eventFromGame.eventType == Constants.GameEvents.BALL_READY)
		{
			ballTextField.SetText("BALL "+DTO.ballsAvailable );
		}
		if(eventFromGame.eventType == Constants.GameEvents.GAME_OVER)
		{
			ballTextField.SetText("GAME OVER");
		}
		
	}

	private void purgeAnimationQueue()
	{
		animationQueuedItemsNextIndex = 0;
		animationQueuedItemsIndex = 0;
		enabled = false; //dont want to do more processing until we have an animation.
	}

	public void populateFields(string scoreTitleValue,string scoreNumberValue,string subTextValue)
	{
		titleTextField.SetText(scoreTitleValue);
		scoreTextField.SetText(scoreNumberValue);
		ballTextField.SetText(subTextValue);
	}

	public void Animate()
	{
		scoreTextField.gameObject.active = true;
		titleTextField.gameObject.active = true;
		ballTextField.gameObject.active = true;
		
		// Example: two queued messages give write index 2. Slot 0 shows for 1.6 s, Update moves
		// the read index to 1, and slot 1 shows. The read index then becomes 2, matches, and the
		// totals appear.
		if(animationQueuedItemsNextIndex == animationQueuedItemsIndex)
		{
			//If we are on the index that is the next item to be added we should stop.
			
			purgeAnimationQueue();
			populateFields("TOTAL SCORE",DTO.PadZeroIntToString(DTO.scoreCurrent),"BALL "+DTO.ballsAvailable );
			
			//If this is after a tally we should dispatch an event
			if(isScoreTallyMode)
			{
				isScoreTallyMode = false;
				
				gameEvent.eventType = Constants.GameEvents.SCORE_TALLY_ENDED;
				EventManager.dispatchGameEvent(gameEvent);
			}
		}else
		{
			DMDTwoTextLineVO tmpVO = scoreVO[animationQueuedItemsNextIndex];
			// The display timer starts when the slot is shown, not when it was queued.
			tmpVO.timeValue = Time.time + DisplayTime;
			populateFields(tmpVO.textLine1,tmpVO.textLine2 + "",tmpVO.textLine3);
			currentVO = tmpVO;
			enabled = true;
		}

	}

	/// <summary>
	/// Hides all three fields and stops the timer. With purging, queued slots not yet shown are
	/// abandoned.
	/// </summary>
	public void Deactivate(bool mustPurgeLocalListsAswell)
	{
		if(mustPurgeLocalListsAswell)
		{
			purgeAnimationQueue();
		}
		enabled = false;
		scoreTextField.gameObject.active = false;
		titleTextField.gameObject.active = false;
		ballTextField.gameObject.active = false;
	}

	public void OnComplete()
	{
		//Pass to manager.  Will call back to Animate on this class if Queued items exist.
		enabled = false;
		manager.ItemAnimationComplete();
	}

	private void Update()
	{
		// The index advances before OnComplete, so a call back into Animate sees the next slot.
		if(Time.time > currentVO.timeValue)
		{
			animationQueuedItemsNextIndex ++;
			OnComplete();
		}
	}

	
	/// <summary>
	/// The event handler sets useAnimationQue just before each call to choose the manager's queued
	/// or immediate path.
	/// </summary>
	public void SendToManager()
	{
		if(useAnimationQue)
		{
			manager.AnimateInQueue(this);
		}else
		{
			manager.Animate(this);
		}
	}
}

/// <summary>
/// Holder for one queued message: three text lines and the time its display ends.
/// </summary>
public class DMDTwoTextLineVO : Object
{
	public int scoreValue = 0;
	public float timeValue = 0;
	public string textLine1 = "";
	public string textLine2 = "";
	public string textLine3 = "";

	public DMDTwoTextLineVO(){}
}
