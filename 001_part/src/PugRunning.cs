/*
 * Controls the animator and visibility of a pug cutscene. With onlyRunning set, the pug simply
 * starts running at once. Otherwise it stays hidden until PugStart shows it, moves the camera and
 * hides the yellow snow. PugEnd returns the camera to the player, shows the snow and has
 * PugTrigger shut the scene down.
 */
using UnityEngine;

public class PugRunning : MonoBehaviour
{
    public Animator anim;

    public Transform cameraPosition;

    public PugTrigger pugTrigger;

    public GameObject yellowSnow;

    public bool onlyRunning;

    private bool endAnimation = false;
    // Use this for initialization
    void Start()
    {
        if(onlyRunning)
        {
            StartRunning();
            anim.SetTrigger("Move");
        }
        else
        {
            transform.Find("Pug").gameObject.SetActive(false);
        }

    }

    public void PugStart()
    {
        endAnimation = true;
        transform.Find("Pug").gameObject.SetActive(true);
        StartCoroutine(CameraFollow.Instance.MoveCameraToPosition(cameraPosition));

        yellowSnow.SetActive(false);

        anim.SetTrigger("Move");
    }

    public void StartPissing()
    {
        anim.SetTrigger("Piss");
    }
    public void StopRunning()
    {
        // Running is paused by setting the run speed multiplier to 0, not by changing the
        // animation state.
        anim.SetFloat("runMultiplier", 0f);
    }
    public void StartRunning()
    {
        anim.SetFloat("runMultiplier", 1f);
    }

    public void PlayKaluzaAnimation()
    {
        anim.SetTrigger("Kaluza");
    }


    /// <summary>
    /// Called both when the cutscene finishes and when PugTrigger skips it.
    /// </summary>
    public void PugEnd()
    {
        CameraFollow.Instance.FollowPlayer();
        yellowSnow.SetActive(true);

        pugTrigger.TurnOff();
    }
}
