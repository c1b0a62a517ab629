/*
 * Animates a sprite by stepping its material's texture offset through a grid of frames: four
 * columns of 0.25 and rows of 0.0625, so 64 frames fill the texture. Update advances one frame per
 * frameTimeMax and holds the last frame for frameCountMaxRepeat extra steps, then restarts from
 * frameCountStart. After loopCountMax loops it reports completion to the DMDManager. It stays
 * disabled until Animate is called by the manager, usually through an event proxy created in
 * Start.
 */
using UnityEngine;

public class DMDScrollingTexture : MonoBehaviour, IDMDItem
{
    public DMDManager manager;
    public float frameTimeMax = 0.08f;
    public int frameCountMax = 64;

    private float offsetX = 0f;
    private float offsetY = 0f;

    private float frameTimeCurrent = 0f;
    private bool isOnLastFrame;

    private bool invalidate;

    public int frameCountStart;
    public int frameCountMaxRepeat;
    private int frameCountCurrent;

    public bool purgeManagerBeforeAnimatingThis;

    public bool createEventProxy;
    public Constants.GameEvents eventType;

    public int loopCountMax = 1;
    public int loopCountCurrent = 0;
    public bool useAnimationQue = true;

    public MELVIZOSprite sprite;

    private void Start(){
        manager = FindObjectOfType(typeof(DMDManager)) as DMDManager;
        sprite = gameObject.GetComponent<MELVIZOSprite>();

        ResetPositions();

        if (createEventProxy)
        {
            // A non-positive loop count repeats forever and never completes, so the item plays
            // directly rather than blocking the queue.
            if (loopCountMax <= 0)
            {
                useAnimationQue = false;
            }

            manager.CreateEventListenerProxy(this, eventType);
        }

        enabled = false;
    }

    private void Update()
    {
        frameTimeCurrent += Time.deltaTime;
        if(frameTimeCurrent > frameTimeMax)
        {
            // Keeps the overshoot so frame timing does not drift. At most one frame advances per
            // Update.
            frameTimeCurrent = frameTimeCurrent-frameTimeMax;
            offsetX += 0.25f;
            invalidate = true;
        }

        // Past the fourth column (0.75), the offset wraps to the next row.
        if(isOnLastFrame == false && offsetX > .75f)
        {
            offsetY += .0625f;
            offsetX = 0;
            invalidate = true;
        }
        if(invalidate){
            invalidate = false;
            // On the last frame the offset is no longer written, so the image holds while the
            // count keeps rising.
            if(isOnLastFrame == false)
            {
                sprite.material.mainTextureOffset = new Vector2(offsetX, offsetY);
            }
            frameCountCurrent++;
            if(frameCountCurrent == frameCountMax)
            {
                isOnLastFrame = true;
            }
            if(frameCountCurrent > frameCountMax)
            {
                //hold the last frame for the repeat count before looping
                bool isLoopFinished = false;
                // Example: max 64 and repeat 3. Frame 64 marks the last frame, and the loop ends
                // when the count passes 67.
                if (frameCountMaxRepeat > 0)
                {
                    if (frameCountCurrent > frameCountMax + frameCountMaxRepeat)
                    {
                        isLoopFinished = true;
                    }
                }
                else
                {
                    isLoopFinished = true;
                }

                if (isLoopFinished)
                {
                    if (loopCountMax > 0)
                    {
                        loopCountCurrent++;
                        if (loopCountCurrent >= loopCountMax)
                        {
                            OnComplete();
                        }
                    }

                    ResetPositions();
                }
            }
        }
    }

    private void ResetPositions()
    {
        //start position is either 0 or a custom start frame
        frameCountCurrent = frameCountStart;
        isOnLastFrame = false;
        // Example: start 6 gives offsetX 0.5 (column 2) and offsetY 0.0625 (row 1).
        offsetX = frameCountStart * .25f % 1;
        offsetY = Mathf.Floor(frameCountStart / 4) * .0625f;
    }

    //dmd interface
    public void Animate()
    {
        gameObject.active = true;
        frameTimeCurrent = 0;
        loopCountCurrent = 0; //used for ever repeating animations
        ResetPositions();

        // Writes the start frame now so the display does not show a stale frame before the first
        // step.
        sprite.material.mainTextureOffset = new Vector2(offsetX, offsetY);

        enabled = true;
    }

    public void Deactivate(bool mustPurgeLocalListsAswell)
    {
        enabled = false;
        gameObject.active = false;
    }

    public void OnComplete()
    {
        enabled = false;
        // The manager then plays the next queued item.
        manager.ItemAnimationComplete();
    }

    public void SendToManager()
    {
        // Purging deactivates all queued items before this one is added or played.
        if (purgeManagerBeforeAnimatingThis)
        {
            manager.PurgeAnimationQueue();
        }

        if (useAnimationQue)
        {
            manager.AnimateInQueue(this);
        }
        else
        {
            manager.Animate(this);
        }
    }
}
