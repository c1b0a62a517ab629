/*
 * Plays dot-matrix display items one at a time. AnimateInQueue appends items and starts the first
 * one when idle. Each item reports back through ItemAnimationComplete, which plays the next; when
 * the queue runs out, it clears the queue and falls back to defaultDMDItem. Animate can also play
 * an item directly, deactivating whatever was current.
 */
using UnityEngine;
using System.Collections.Generic;

public class DMDManager : MonoBehaviour
{
    public static bool firstInstance = false;

    public IDMDItem defaultDMDItem;
    public IDMDItem currentDMDItem;

    private List<IDMDItem> animationQueuedItems = new List<IDMDItem>();
    private int animationQueuedItemsNextIndex;
    private bool isAnimatingQueue;

    //called first before THE instance
    private void Awake()
    {
        // The static flag keeps the first manager across scene loads and destroys any later one.
        if (Application.isPlaying)
        {
            if (!firstInstance)
            {
                DontDestroyOnLoad(this);
                firstInstance = true;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    public void CreateEventListenerProxy(IDMDItem DMDItemRef, Constants.GameEvents eventType)
    {
        GameObject newProxy = new GameObject("Event Listener Proxy");
        // Under its item, so the proxy goes with it.
        newProxy.transform.parent = ((Component)DMDItemRef).transform;
        DMDEventListener listener = newProxy.AddComponent<DMDEventListener>();
        listener.target = DMDItemRef;
        listener.eventType = eventType;
    }

    //for situations where the dmd event won't play over itself
    public void AnimateInQueue(IDMDItem DMDItemRef)
    {
        animationQueuedItems.Add(DMDItemRef);
        // While a queue is running, the new item just waits its turn.
        if (!isAnimatingQueue)
        {
            animationQueuedItemsNextIndex = 0;
            isAnimatingQueue = true;
            Animate(DMDItemRef);
        }
    }

    public void Animate(IDMDItem DMDItemRef)
    {
        if (currentDMDItem != null)
        {
            // Passes false so the previous item only hides; PurgeAnimationQueue passes true.
            currentDMDItem.Deactivate(false);
        }

        currentDMDItem = DMDItemRef;
        currentDMDItem.Animate();
    }

    public void PurgeAnimationQueue()
    {
        isAnimatingQueue = false;

        for (int i = 0; i < animationQueuedItems.Count; i++)
        {
            animationQueuedItems[i].Deactivate(true);
        }

        animationQueuedItems.Clear();
        animationQueuedItemsNextIndex = 0;
    }

    /// <summary>
    /// Example with queue [A, B]: finishing A plays B at index 1. Finishing B reaches index 2,
    /// which purges the queue and plays the default.
    /// </summary>
    public void ItemAnimationComplete()
    {
        animationQueuedItemsNextIndex++;
        if (animationQueuedItemsNextIndex >= animationQueuedItems.Count)
        {
            PurgeAnimationQueue();

            //add logic here if there's an animation that runs after any others and clears the queues
            if (defaultDMDItem != null)
            {
                currentDMDItem = defaultDMDItem;
                defaultDMDItem.Animate();
            }
        }
        else
        {
            Animate(animationQueuedItems[animationQueuedItemsNextIndex]);
        }
    }
}
