/*
 * Switches a menu enemy between up, half-up and down poses through Animator parameters. Going down
 * is applied only after a two-second wait, and the coroutine then writes whatever Up and Down
 * values the fields hold at that moment.
 */
using System.Collections;
using UnityEngine;

public class EnemyMainMenuAnimationAndSound : MonoBehaviour 
{
    Animator anim;
    bool up = false;
    bool halfUp = false;
    bool down = false;
    bool waiting;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void EnemyUp()
    {
        up = true;
        halfUp = false;
        down = false;

        anim.ResetTrigger("HalfUp");

        SetAnimator();

        GetComponent<AudioSource>().Play();
    }

    public void EnemyHalfUp()
    {
        up = false;
        halfUp = true;
        down = false;

        anim.SetTrigger("HalfUp");

        SetAnimator();
    }

    public void EnemyDown()
    {
        up = false;
        halfUp = true;
        down = true;

        // waiting keeps a single delayed coroutine running. If EnemyUp is called during the wait,
        // the late SetAnimator writes Up true and Down false, so the descent is dropped.
        if(!waiting)
        {
            StartCoroutine(WaitAndDown());
        }
        
    }

    IEnumerator WaitAndDown()
    {
        waiting = true;
        yield return new WaitForSeconds(2);
        anim.ResetTrigger("HalfUp");

        SetAnimator();
        waiting = false;
    }

    void SetAnimator()
    {
        anim.SetBool("Up", up);
        anim.SetBool("Down", down);
    }
}
