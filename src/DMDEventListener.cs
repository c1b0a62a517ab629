/*
 * Calls SendToManager on its target whenever EventManager raises a game event of the configured
 * type.
 */
using UnityEngine;

public class DMDEventListener : MonoBehaviour
{
    public IDMDItem target;
    public Constants.GameEvents eventType;

    private void Start()
    {
        EventManager.gameEvent += OnGameEvent;
    }

    private void OnDestroy()
    {
        EventManager.gameEvent -= OnGameEvent;
    }

    private void OnGameEvent(EventForGame eventFromGame)
    {
        if (eventFromGame.eventType == eventType)
        {
            target.SendToManager();
        }
    }
}
