/*
 * Randomizes playback of this object's legacy Animation or its Animator so that several objects
 * using it run out of step. In Animation mode, Start can pick a random speed and start time and
 * then play at once, or play after a random delay through WaitAndStart. With smartTurningOnAndOff,
 * Start leaves the component disabled, and ActivationMode enables it once the player is close
 * enough on x; DeactivationMode then disables it after the player has moved past. In Animator
 * mode, Start jumps state "BonusIdle" to a random point and sets a random speed. Both distance
 * coroutines read PlayerAbilities.Instance, which must exist.
 */
using UnityEngine;

public class AnimationRandomController : MonoBehaviour
{
    [HideInInspector]
    public Animation anim;
    private Animator animator;
    [HideInInspector]
    public string clip;
    [HideInInspector]
    public float animationSpeed;
    public bool waitBeforeStart;
    /// <summary>
    /// True selects the legacy Animation component; false selects the Animator path.
    /// </summary>
    public bool ifAnimation = true;
    public bool randomSpeed = true;
    public float animationSpeedMin = 0.7f;
    public float animationSpeedMax = 1.3f;
    public bool startFromRandomMoment = true;
    [HideInInspector]
    public float waitFromSecBeforeStart;
    [HideInInspector]
    public float waitToSecBeforeStart = 60f;
    [HideInInspector]
    public bool repeat;
    public bool smartTurningOnAndOff;

    private void Start()
    {
        if (ifAnimation)
        {
            anim = GetComponent<Animation>();
            if(smartTurningOnAndOff){
                // Stays off until ActivationMode turns it on, so nothing plays while the object is
                // far ahead of the player.
                anim.enabled = false;
                StartCoroutine(ActivationMode());
            }else{
            clip = anim.clip.name;
            if (randomSpeed)
            {
                animationSpeed = Random.Range(animationSpeedMin, animationSpeedMax);
                anim[clip].speed = animationSpeed;
            }
            if (startFromRandomMoment)
            {
                // Any point of the clip can be the start, e.g. 0 to 2 seconds for a 2-second clip.
                anim[clip].time = Random.Range(0f, anim[clip].length);
            }
            if (!waitBeforeStart)
            {
                anim.Play();
            }
            else
            {
                StartCoroutine(WaitAndStart());
            }
            }
        }
        else
        {
            animator = GetComponent<Animator>();
            if (startFromRandomMoment)
            {
                // Layer 0, normalized time between 0 and 1, so 0.5 starts the state halfway
                // through.
                animator.Play("BonusIdle",0, Random.Range(0f, 1f));
            }
            if (randomSpeed)
            {
                animator.speed = Random.Range(animationSpeedMin, animationSpeedMax);
            }
        }
    }

    System.Collections.IEnumerator WaitAndStart() {
        // The delay is drawn between waitFromSecBeforeStart and waitToSecBeforeStart, which are 0
        // and 60 seconds by default.
        yield return new WaitForSeconds(Random.Range(waitFromSecBeforeStart, waitToSecBeforeStart));
        anim.Play();
        anim[clip].speed = Random.Range(animationSpeedMin, animationSpeedMax);
        // repeat is re-read after each play, so clearing it ends the loop after the current
        // replay; each replay draws a new delay and speed.
        while(repeat){
            yield return new WaitForSeconds(Random.Range(waitFromSecBeforeStart, waitToSecBeforeStart));
            anim.Play();
            anim[clip].speed = Random.Range(animationSpeedMin, animationSpeedMax);
        }
    }

    System.Collections.IEnumerator ActivationMode() {
        bool runFunction = true;
        while(runFunction){
            // Positive when the object lies to the right of the player, e.g. object at x 150 and
            // player at x 60 gives 90, which is above 70, so the animation stays off.
            float distanceToPlayer = transform.position.x - PlayerAbilities.Instance.transform.position.x;

            if(distanceToPlayer > 70f){
                anim.enabled = false;
                if(distanceToPlayer < -20f){
                    runFunction = false;
                    yield break;
                }
            }else{
                // Any distance of 70 or less, including negative ones, turns it on with a random
                // speed whatever randomSpeed says, then hands over to DeactivationMode and ends
                // this loop.
                anim.enabled = true;
                clip = anim.clip.name;
                animationSpeed = Random.Range(animationSpeedMin, animationSpeedMax);
                anim[clip].speed = animationSpeed;
                if (startFromRandomMoment)
                {
                    anim[clip].time = Random.Range(0f, anim[clip].length);
                }
                anim.Play();
                runFunction = false;
                StartCoroutine(DeactivationMode());
            }
            // Distance is checked every 2 seconds, not every frame.
            yield return new WaitForSeconds(2f);
        }
    }

    System.Collections.IEnumerator DeactivationMode() {
        bool runFunction = true;
        while(runFunction){
            // Polls once a second and, once the object is more than 20 units left of the player,
            // disables the animation for good; nothing here re-enables it.
            yield return new WaitForSeconds(1f);
            float distanceToPlayer = transform.position.x - PlayerAbilities.Instance.gameObject.transform.position.x;
            if(distanceToPlayer < -20f){
                runFunction = false;
                anim.enabled = false;
            }
        }
    }
}
