/*
 * Turns the order in which the ball crosses four tagged child triggers into orbit events. Trigger
 * 2 then 1 reports ORBIT_RIGHT, trigger 1 then 3 reports ORBIT_LEFT, and trigger 4 clears both
 * pending directions.
 */
using UnityEngine;
public class OrbitController : MonoBehaviour
{
    private EventForGame gameEvent = new EventForGame();
    private bool leftOrbitPending;
    private bool rightOrbitPending;
    private void Awake()
    {
        // Wires every OrbitTrigger under this object back to this controller, so their trigger
        // entries reach Trigger.
        OrbitTrigger[] orbitTriggers = gameObject.GetComponentsInChildren<OrbitTrigger>();
        for (int i = 0; i < orbitTriggers.Length; i++)
        {
            orbitTriggers[i].orbitTriggerController = this;
        }
    }

    public void Trigger(GameObject trigger)
    {
        if (trigger.CompareTag("ORBIT_TRIGGER_1"))
        {
            // Left is marked pending before the right check, so a pass that completes a right
            // orbit also arms a left one.
            leftOrbitPending = true;
            if (rightOrbitPending)
            {
                gameEvent.eventType = Constants.GameEvents.ORBIT_RIGHT;
                EventManager.dispatchGameEvent(gameEvent);
                rightOrbitPending = false;
            }
        }
        if (trigger.CompareTag("ORBIT_TRIGGER_2"))
        {
            rightOrbitPending = true;
        }
        if (trigger.CompareTag("ORBIT_TRIGGER_3") && leftOrbitPending)
        {
            gameEvent.eventType = Constants.GameEvents.ORBIT_LEFT;
            EventManager.dispatchGameEvent(gameEvent);
            leftOrbitPending = false;
        }
        if (trigger.CompareTag("ORBIT_TRIGGER_4"))
        {
            leftOrbitPending = false;
            rightOrbitPending = false;
        }
    }
}
