/*
 * Makes a display scroll vertically inside a clipped window. Creation adds a child display that
 * later receives the target's children. Invalidate sizes that child to its content, pushes the
 * window's viewport into every child material's _Clip vector, and joins the input network only
 * when the content is taller than the window. Touches move a target position, Update eases the
 * real position toward it on unscaled time, and releasing past either end tweens back inside the
 * bounds with a back ease. The component stays disabled, so Update does not run, except between a
 * touch beginning and the motion stopping.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class MELVIZOMaskUtility : MELVIZOInputInterpreterBase
{
    public MELVIZODisplay targetDisplay;

    public MELVIZODisplay scrollingDisplay;

    /// <summary>
    /// Fraction of the remaining gap closed per second of real time in Update. At 60 fps, 3 moves
    /// the display about 5% of the way each frame.
    /// </summary>
    public float lerpSpeed = 3;

    public bool hasReparentedChildren;

    /// <summary>
    /// Furthest the content may scroll: content height minus window height. Set in Invalidate.
    /// </summary>
    private float scrollDistanceMax;
    /// <summary>
    /// Scroll distance that the target position stands for, kept in step with interpolatedPosition.
    /// 0 is the starting rest position and scrollDistanceMax is the far end.
    /// </summary>
    private float scrollDistanceCurrent;

    /// <summary>
    /// Position the scrolling display is eased toward. Drag deltas move it and the bounds checks
    /// pull it back.
    /// </summary>
    private Vector3 interpolatedPosition;

    /// <summary>
    /// Seconds after release before StopMotion snaps to the target and disables Update.
    /// </summary>
    private float runTimer = 5f;
    private float runTimerMax;
    private bool runTimerToStopProcessing;

    private float TimeIndependentDelta;
    private float TimeIndependentCache;

    public void Awake()
    {

	}

	public override void create()
	{
		//create the scrolling display
		if (!hasBeenCreated)
		{
			base.create();
			scrollingDisplay = targetDisplay.AddDisplay();
			scrollingDisplay.useFloodScreen = true;
			scrollingDisplay.Invalidate();
			scrollingDisplay.useFloodScreen = false;
			scrollingDisplay.useScalingFromHeight = true;
			scrollingDisplay.gameObject.name = "scrollingWindow";

			// Kinematic and gravity-free, so physics never moves the window; only this script and
			// its tweens do.
			Rigidbody ball = scrollingDisplay.gameObject.AddComponent<Rigidbody>();
			ball.isKinematic = true;
			ball.useGravity = false;

			//start deactivated
			enabled = false;

			hasBeenCreated = true;
		}
	}

	public void AddToInputNetwork()
	{
		// The Contains check keeps the mask from being added twice when Invalidate runs
		// repeatedly.
		if (!targetDisplay.componentManager.inputNetwork.MELVIZODisplayMaskItems.Contains(this))
		{
			targetDisplay.componentManager.inputNetwork.MELVIZODisplayMaskItems.Add(this);
		}
	}

	public void RemoveFromInputNetwork()
	{
		if (targetDisplay.componentManager.inputNetwork.MELVIZODisplayMaskItems.Contains(this))
		{
			targetDisplay.componentManager.inputNetwork.MELVIZODisplayMaskItems.Remove(this);
		}
	}

	public void OnDestroy()
	{
		RemoveFromInputNetwork();
	}


	/// <summary>
	/// Moves every display child of the target into the scrolling display, in both the transform
	/// tree and the display lists, so they scroll together. The scrolling display is removed first
	/// so the loop does not parent it into itself. Afterwards it is added back as the target's only
	/// child.
	/// </summary>
	public void reParentChildren()
	{
		targetDisplay.RemoveChild(scrollingDisplay);
		for (int i = 0; i < targetDisplay.displayList.Count; i++)
		{
			targetDisplay.displayList[i].transformCache.parent = scrollingDisplay.transformCache;
			scrollingDisplay.AddChild(targetDisplay.displayList[i]);
		}
		targetDisplay.displayList.Clear();
		targetDisplay.AddChild(scrollingDisplay);

		hasReparentedChildren = true;
		scrollingDisplay.Invalidate();
	}

	public void Invalidate()
	{
		scrollingDisplay.Invalidate();
		// Sizes the window to the rectangle covering its children, which scrollDistanceMax is then
		// measured from.
		scrollingDisplay.SetSizeWindowRectToDisplayListRect();

		//pixel perfect?
		scrollingDisplay.useScalingFromHeight = false;
		scrollingDisplay.Invalidate();
		scrollingDisplay.useScalingFromHeight = true;
		targetDisplay.calculateViewportRect();

		//update material with new clipping numbers
		MELVIZOSprite[] allMELVIZOSprites;
		// Every sprite and text under this object gets the same viewport vector, so all children
		// share the target window's clip rectangle.
		allMELVIZOSprites = this.gameObject.GetComponentsInChildren<MELVIZOSprite>();
		for(int i = 0; i < allMELVIZOSprites.Length; i++)
        {
			allMELVIZOSprites[i].rendererCache.sharedMaterial.SetVector("_Clip", targetDisplay.viewportSpaceVector);
		}
		MELVIZOText[] allMELVIZOText;
		allMELVIZOText = this.gameObject.GetComponentsInChildren<MELVIZOText>();
		for (int i = 0; i < allMELVIZOText.Length; i++)
		{
			allMELVIZOText[i].rendererCache.sharedMaterial.SetVector("_Clip", targetDisplay.viewportSpaceVector);
		}

		// Example: content 800 high in a 500 window gives scrollDistanceMax 300. Content that fits
		// leaves the mask out of the input network, so it never scrolls.
		if (scrollingDisplay.height > targetDisplay.height)
		{
			targetDisplay.calculateScreenRect();
			scrollDistanceMax = scrollingDisplay.height - targetDisplay.height;
			gestureInterpreter.clickGestureTimeMax = 0.01f;
			scrollDistanceCurrent = 0;
			runTimerToStopProcessing = false;

			enabled = false;
			// Resyncs the target with the real position so Update does not ease toward a stale
			// value.
			interpolatedPosition = scrollingDisplay.transformCache.position;

			AddToInputNetwork();
		}
		else
		{
			RemoveFromInputNetwork();
		}
	}

	/// <summary>
	/// Handles each touch sample from the input network: a touch beginning enables Update, a drag
	/// moves the target, and a release checks the bounds.
	/// </summary>
	public override void InputEvents(InputVO inputData)
	{
		gestureInterpreter.Interpret(inputData);

		//have to do this because unity does not keep enabled state from the end of last frame :(
		if (inputData.phase == TouchPhase.Began)
		{
			// Stops any bounce tween in flight. The gap between where the tween left the display
			// and the old target is folded into scrollDistanceCurrent, so distance and position
			// stay matched.
			HOTween.Kill(this);
			HOTween.Kill(scrollingDisplay.transformCache);

			//finishing doing the overdrag tweens
			scrollDistanceCurrent += (scrollingDisplay.transformCache.position.y - interpolatedPosition.y);
			interpolatedPosition = scrollingDisplay.transformCache.position;

			runTimerToStopProcessing = false;
			// Resetting the cache makes the first Update delta near zero instead of the time since
			// the last gesture.
			TimeIndependentCache = Time.realtimeSinceStartup;
			enabled = true;
		}

		//integrate drag motion into data current
		if (gesture.type == Gesture.GestureType.DRAG &&
			targetDisplay.windowScreenSpaceRect.Contains(inputData.position))
		{
			// Target and distance move by the same delta, so a 12-pixel drag adds 12 to both.
			interpolatedPosition.y += inputData.deltaPosition.y;
			scrollDistanceCurrent += inputData.deltaPosition.y;
		}

		//bring constrains check here so apply constrains right away
		if (inputData.phase == TouchPhase.Ended ||
			inputData.phase == TouchPhase.Canceled)
		{
			Vector3 currentLocationY = scrollingDisplay.transformCache.position;
			float interpolatedCurrentDistance = scrollDistanceCurrent;
			// Adding the lag between the real position and the target gives the distance where the
			// display actually sits now.
			interpolatedCurrentDistance += (currentLocationY.y - interpolatedPosition.y);

			if (interpolatedCurrentDistance > scrollDistanceMax)
			{
				//stop update from lerping
				enabled = false;

				// Pulls the target back by the overshoot: with max 300 and current 340, the target
				// drops 40 and the distance becomes 300.
				interpolatedPosition.y -= scrollDistanceCurrent - scrollDistanceMax;
				scrollDistanceCurrent = scrollDistanceMax;
				// Hands the motion to a 0.3 second back-eased tween on unscaled time, with Update
				// disabled so the lerp does not fight it.
				HOTween.To(scrollingDisplay.transformCache,
					0.3f,
					new TweenParms()
						.Prop("position", interpolatedPosition)
						.Ease(EaseType.EaseInOutBack)
						.UpdateType(UpdateType.TimeScaleIndependentUpdate));

				//exit early for optimization
				return;
			}
			else if (interpolatedCurrentDistance < 0)
			{
				//stop update from lerping
				enabled = false;

				// Raises the target by the size of the negative distance, e.g. -25 moves it up 25
				// and resets the distance to 0.
				interpolatedPosition.y -= scrollDistanceCurrent;
				scrollDistanceCurrent = 0;
				HOTween.To(scrollingDisplay.transformCache,
					0.3f,
					new TweenParms()
						.Prop("position", interpolatedPosition)
						.Ease(EaseType.EaseInOutBack)
						.UpdateType(UpdateType.TimeScaleIndependentUpdate));

				//exit early for optimization
				return;
			}

			//let it keep playing till time to let it ease down
			runTimerMax = Time.realtimeSinceStartup + runTimer;
			// Inside the bounds, the lerp keeps running for runTimer seconds and checks the bounds
			// every frame before StopMotion ends it.
			runTimerToStopProcessing = true;
		}
	}


	/// <summary>
	/// Uses realtimeSinceStartup so the easing speed does not depend on Time.timeScale.
	/// </summary>
	void Update()
	{
		//lock rect movement to pixel space
		TimeIndependentDelta = Time.realtimeSinceStartup - TimeIndependentCache;
		TimeIndependentCache = Time.realtimeSinceStartup;
		scrollingDisplay.transformCache.position = Vector3.Lerp(scrollingDisplay.transformCache.position, interpolatedPosition, TimeIndependentDelta * lerpSpeed);

		if (runTimerToStopProcessing)
		{
			if (Time.realtimeSinceStartup > runTimerMax)
			{
				// StopMotion disables the component, but the rest of this frame still runs the
				// bounds check below.
				StopMotion();
			}

			//constrain movement to scroll region
			Vector3 currentLocationY = scrollingDisplay.transformCache.position;
			float interpolatedCurrentDistance = scrollDistanceCurrent;
			interpolatedCurrentDistance += (currentLocationY.y - interpolatedPosition.y);

			// Same overshoot handling as on release, applied while the display is still easing
			// after the finger lifts.
			if (interpolatedCurrentDistance > scrollDistanceMax)
			{
				//stop update from lerping
				enabled = false;

				interpolatedPosition.y -= scrollDistanceCurrent - scrollDistanceMax;
				scrollDistanceCurrent = scrollDistanceMax;
				HOTween.To(scrollingDisplay.transformCache,
					0.3f,
					new TweenParms()
						.Prop("position", interpolatedPosition)
						.Ease(EaseType.EaseInOutBack)
						.UpdateType(UpdateType.TimeScaleIndependentUpdate));
			}
			else if (interpolatedCurrentDistance < 0)
			{
				//stop update from lerping
				enabled = false;

				interpolatedPosition.y -= scrollDistanceCurrent;
				scrollDistanceCurrent = 0;
				HOTween.To(scrollingDisplay.transformCache,
					0.3f,
					new TweenParms()
						.Prop("position", interpolatedPosition)
						.Ease(EaseType.EaseInOutBack)
						.UpdateType(UpdateType.TimeScaleIndependentUpdate));
			}
		}
	}

	// Process inertia events
	public void StopMotion()
	{
		// De-activate if no inertia
		enabled = false;
		runTimerToStopProcessing = false;
		// Snaps to the target, covering any remaining lerp distance in one step.
		scrollingDisplay.transformCache.position = interpolatedPosition;
	}
}
