/*
 * Drives a panel's slide animation and sound. PanelDown sets the Animator's down flag, registers
 * this panel with SettingsController and plays the down clip, and PanelUp reverses all three
 * steps.
 */
using UnityEngine;

public class PanelAnimationController : MonoBehaviour
{

    Animator anim;
    AudioSource audioSource;
    public AudioClip panelDownSound;
    public AudioClip panelUPSound;

    public SettingsController settingsController;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
    }

    public void PanelDown()
    {
        anim.SetBool("down", true);
        settingsController.SaveCurrentPanel(this);

        audioSource.clip = panelDownSound;
        // Float Range includes both ends, so pitch varies between 0.85 and 1.15, while the up
        // sound uses 0.85 to 1.1.
        audioSource.pitch = Random.Range(0.85f, 1.15f);
        audioSource.Play();
    }
    public void PanelUp()
    {
        anim.SetBool("down", false);
        settingsController.ResetCurrentPanel();

        audioSource.clip = panelUPSound;
        audioSource.pitch = Random.Range(0.85f, 1.1f);
        audioSource.Play();
    }
}
