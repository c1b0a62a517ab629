/*
 * Animates a pirate through three states. In the passive state it cycles a queued sequence of idle
 * clips; on guard it holds a sword-drawn idle; attacking, it returns to on guard when the attack
 * clip ends. Callers switch states with OnGaurd, Attack and Passive, while Update polls clip
 * playback to detect when a queued cycle or an attack has finished.
 */
using UnityEngine;

public class Pirate1Controller : MonoBehaviour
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
    private bool isIdleCycleComplete = true;
    private bool isLastIdleAnimation;

    private void Awake()
    {
        transformCache = transform;
        animationCache = GetComponent<Animation>();

        // One-shot wrap modes make IsPlaying turn false when each clip ends, which Update relies
        // on to detect finished cycles and attacks. The sheath clip also plays at 0.3 speed.
        animationCache["idle_left_v1"].wrapMode = WrapMode.Once;
        animationCache["idle_right_v1"].wrapMode = WrapMode.Once;
        animationCache["idle_1_v1"].wrapMode = WrapMode.Once;
        animationCache["idle_2_v1"].wrapMode = WrapMode.Once;
        animationCache["idle_3_v1"].wrapMode = WrapMode.Once;
        animationCache["idle_turn_left_v1"].wrapMode = WrapMode.Once;
        animationCache["idle_turn_right_v1"].wrapMode = WrapMode.Once;
        animationCache["draw_sword_v1"].wrapMode = WrapMode.Once;
        animationCache["sword_attack_1_v1"].wrapMode = WrapMode.Once;
        animationCache["sheath_sword_v1"].wrapMode = WrapMode.Once;
        animationCache["sheath_sword_v1"].speed = 0.3f;
    }

    public void OnGaurd()
    {
        currentState = pirate_states.ON_GAURD;
        animationCache.Play("draw_sword_v1");
        isSwordDrawn = true;
        OnGaurdIdle();
    }
    public void OnGaurdIdle()
    {
        animationCache.CrossFadeQueued("draw_sword_idle_v1");
    }
    /// <summary>
    /// Returns true when an attack was already playing and the request was ignored, and false when
    /// a new attack was started.
    /// </summary>
    public bool Attack()
    {
        bool result = animationCache.IsPlaying("sword_attack_1_v1");
        if (result == false)
        {
            currentState = pirate_states.ATTACK;
            animationCache.CrossFadeQueued("sword_attack_1_v1", 0.3f, QueueMode.PlayNow);
        }
        return result;
    }

    public void Passive()
    {
        // Marking the cycle complete makes the next Update queue a fresh idle sequence, sheathing
        // the sword first if it was drawn.
        isLastIdleAnimation = false;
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
                if (isSwordDrawn)
                {
                    isSwordDrawn = false;
                    animationCache.CrossFadeQueued("sheath_sword_v1", 0.3f, QueueMode.PlayNow);
                    animationCache.CrossFadeQueued("idle_left_v1");
                }
                else
                {
                    animationCache.CrossFadeQueued("idle_left_v1", 0.3f, QueueMode.PlayNow);
                }
                // The queued chain always ends on idle_turn_left_v1, which the checks below use as
                // the end marker of the cycle.
                animationCache.CrossFadeQueued("idle_1_v1");
                animationCache.CrossFadeQueued("idle_left_v1");
                animationCache.CrossFadeQueued("idle_2_v1");
                animationCache.CrossFadeQueued("idle_turn_right_v1");
                animationCache.CrossFadeQueued("idle_right_v1");
                animationCache.CrossFadeQueued("idle_3_v1");
                animationCache.CrossFadeQueued("idle_right_v1");
                animationCache.CrossFadeQueued("idle_right_v1");
                animationCache.CrossFadeQueued("idle_turn_left_v1");
            }

            // Detecting the end takes two steps: first the final clip is seen playing, then it is
            // seen stopped. Checking only for not playing would end the cycle before it reached
            // that clip.
            if (animationCache.IsPlaying("idle_turn_left_v1"))
            {
                isLastIdleAnimation = true;
            }
            if (isLastIdleAnimation)
            {
                if (!animationCache.IsPlaying("idle_turn_left_v1"))
                {
                    isLastIdleAnimation = false;
                    isIdleCycleComplete = true;
                }
            }
        }

        //ATATTACK STATE
        if (currentState == pirate_states.ATTACK)
        {
            if (!animationCache.IsPlaying("sword_attack_1_v1"))
            {
                currentState = pirate_states.ON_GAURD;
                OnGaurdIdle();
            }
        }
    }

}
