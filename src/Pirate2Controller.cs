/*
 * Animates a second pirate with the same passive, on-guard and attack states as the first. In
 * passive mode it queues a single idle_1 clip, sheathing first if the sword is drawn, instead of a
 * repeating cycle.
 */
using UnityEngine;

public class Pirate2Controller : MonoBehaviour
{
    public Transform transformCache;
    public Animation animationCache;
    private pirate_states currentState;
    private enum pirate_states
    {
        PASSIVE,
        ON_GAURD,
        ATTACK
    };
    private bool isSwordDrawn;
    /// <summary>
    /// Only Passive sets this back to true, so each Passive call queues the idle clip at most once.
    /// </summary>
    private bool isIdleCycleComplete = true;

    private void Awake()
    {
        transformCache = transform;
        animationCache = GetComponent<Animation>();

        // Once wrap modes let IsPlaying report false when the draw, attack and sheath clips end;
        // the sheath clip plays at 0.3 speed.
        animationCache["draw_sword_v2"].wrapMode = WrapMode.Once;
        animationCache["sword_attack_1_v2"].wrapMode = WrapMode.Once;
        animationCache["sheath_sword_v2"].wrapMode = WrapMode.Once;
        animationCache["sheath_sword_v2"].speed = 0.3f;
        
    }

    public void OnGaurd()
    {
        currentState = pirate_states.ON_GAURD;
        animationCache.Play("draw_sword_v2");
        isSwordDrawn = true;
        OnGaurdIdle();
    }

    public void OnGaurdIdle()
    {
        animationCache.CrossFadeQueued("draw_sword_idle_v2");
    }

    /// <summary>
    /// Ignores the request while an attack clip is playing. Otherwise it enters the attack state,
    /// which Update turns back into on guard when the clip stops.
    /// </summary>
    public void Attack()
    {
        if (!animationCache.IsPlaying("sword_attack_1_v2"))
        {
            currentState = pirate_states.ATTACK;
            animationCache.CrossFadeQueued("sword_attack_1_v2", 0.3f, QueueMode.PlayNow);
        }
    }

    public void Passive()
    {
        isIdleCycleComplete = true;
        currentState = pirate_states.PASSIVE;
    }

    private void Update()
    {
        //PASSIVE STATE
        if (currentState == pirate_states.PASSIVE)
        {
            if (isIdleCycleComplete)
            {
                isIdleCycleComplete = false;
                if(isSwordDrawn)
                {
                    isSwordDrawn = false;
                    animationCache.CrossFadeQueued("sheath_sword_v2", 0.3f, QueueMode.PlayNow);
                    animationCache.CrossFadeQueued("idle_1");
                }
                else
                {
                    animationCache.CrossFadeQueued("idle_1", 0.3f, QueueMode.PlayNow);
                }
            }
        }

        //ATATTACK STATE
        if (currentState == pirate_states.ATTACK)
        {
            if (!animationCache.IsPlaying("sword_attack_1_v2"))
            {
                currentState = pirate_states.ON_GAURD;
                OnGaurdIdle();
            }
        }
    }

}
