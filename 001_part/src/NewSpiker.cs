/*
 * Drives a spiker's look and animation pace. On enable it picks a random idle animation and base
 * speed; on Start it keeps one random eye and mouth and destroys the others. While the player is
 * inside its trigger, Update eases AnimationSpeed toward 3, then back to the base after the player
 * leaves. A black spiker skips the easing and stops its Animator two seconds after the player
 * leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewSpiker : MonoBehaviour
{


    private Animator anim;
    
    // Look-a-like animation settings block
    private bool speedAnimUp;
    private bool speedAnimDown;
    private float animationSpeedVelocity;

	private float defaultAnimationSpeed = 1f;
	private float currentAnimationSpeed = 1f;
	private float fasterAnimationSpeed = 3f;
	private float animationSpeedSmooth = 0.2f;

	public bool face = true;
    public GameObject[] eyes;
    public GameObject[] mouths;

    // Specified early if the spiker is to be black or not
    public bool black;

    void OnEnable()
    {
        anim = GetComponent<Animator>();

        // Integer Random.Range excludes the upper bound, so this is 0 or 1.
        int idle_animation_number = Random.Range(0, 2);
        anim.SetInteger("WhichIdleAnimation", idle_animation_number);

        // Float Random.Range includes both ends; the base speed is redrawn on every enable.
        defaultAnimationSpeed = Random.Range(0.7f,1.5f);
        currentAnimationSpeed = defaultAnimationSpeed;

        ChangeAnimationSpeed(defaultAnimationSpeed);

        GetComponent<CircleCollider2D>().radius = 14;
    }

	// Use this for initialization
	void Start()
    {
        if (face)
        {
            // With an empty array Random.Range(0, 0) returns 0 and the matching loop does nothing.
            int eyeChance = Random.Range(0, eyes.Length);
            int mouthChance = Random.Range(0, mouths.Length);

            for (int i = 0; i < eyes.Length; i ++)
            {
                if (i == eyeChance)
                {
                    eyes[i].SetActive(true);
                }
                else
                {
                    Destroy(eyes[i]);
                }

            }

            for (int i = 0; i < mouths.Length; i++)
            {
                if (i == mouthChance)
                {
                    mouths[i].SetActive(true);
                }
                else
                {
                    Destroy(mouths[i]);
                }
            }
        }
    }

    void Update()
    {
        if (speedAnimUp)
        {
            // Both directions share animationSpeedVelocity, so a switch mid-ease carries the
            // current rate of change into the new direction.
            currentAnimationSpeed = Mathf.SmoothDamp(currentAnimationSpeed, fasterAnimationSpeed, ref animationSpeedVelocity, animationSpeedSmooth);
            ChangeAnimationSpeed(currentAnimationSpeed);
        }

        if (speedAnimDown)
        {
            currentAnimationSpeed = Mathf.SmoothDamp(currentAnimationSpeed, defaultAnimationSpeed, ref animationSpeedVelocity, animationSpeedSmooth);
            ChangeAnimationSpeed(currentAnimationSpeed);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !black)
        {
            speedAnimUp = true;
            speedAnimDown = false;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !black)
        {
            speedAnimUp = false;
            speedAnimDown = true;
        }
        else if (collision.CompareTag("Player") && black)
        {
            StartCoroutine(WaitAndTurnOffAnimator());
        }
    }

    public void HitAnimation()
    {
        anim.SetTrigger("Hit");

        speedAnimUp = false;
        speedAnimDown = false;

        // currentAnimationSpeed is not reset, so a later ease starts from its last value rather
        // than from 1.
        ChangeAnimationSpeed(1f);
        
    }
   
    void ChangeAnimationSpeed(float speed)
    {
        anim.SetFloat("AnimationSpeed", speed);
    }

    IEnumerator WaitAndTurnOffAnimator()
    {

        yield return new WaitForSeconds(2f);

        // The Animator is only stopped, so later calls to HitAnimation or ChangeAnimationSpeed
        // still find it.
        anim.enabled = false;
    }

}
