/*
 * Plays the endGame music on Start and exposes steps for outside callers. KreciHappy fires the
 * krecik animator's trigger, VolumeDown passes half the default music volume to Music's
 * VolumeDownWithParameter coroutine, and LoadCredits loads Credits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndGameAnimation : MonoBehaviour
{
    public Animator krecik;
    // Start is called before the first frame update
    void Start()
    {
        Music.Instance.PlayMusic("endGame");
    }

    public void LoadCredits()
    {
        SceneManager.LoadScene("Credits");
    }

    public void VolumeDown()
    {
        StartCoroutine(Music.Instance.VolumeDownWithParameter(Music.Instance.defaultMusicVolume / 2));
    }

    public void KreciHappy()
    {
        krecik.SetTrigger("happy");
    }
}
