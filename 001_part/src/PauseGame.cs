/*
 * Singleton that pauses and resumes play through Time.timeScale, the gamePaused flag, cursor
 * visibility, on-screen indicators and music volume. Pause shows the menu through the Animator's
 * Show trigger. ResumeButton only fires Hide, and play resumes only when ResumeGame is called
 * separately. The tutorial variants change time scale, cursor visibility and music but leave the
 * animator, indicators and cursor lock alone.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class PauseGame : MonoBehaviour
{
    public static PauseGame Instance { get { return instance; } }
    static PauseGame instance = null;

    public GameObject resumeButton;

    public bool gamePaused = false;

    public bool pauseAllowed = true;

    Animator anim;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        anim = GetComponent<Animator>();
    }

    public void Pause()
    {
        // Pausing is skipped when it is disallowed, already active or the player is dead, so
        // repeated calls do not start the music fade again.
        if (pauseAllowed && !gamePaused && !PlayerAbilities.Instance.dead)
        {
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            // The final lock state is Confined, which keeps the visible cursor inside the window.
            Cursor.lockState = CursorLockMode.Confined;
            InGameGUI.Instance.IndicatorsAnimation(false);

            Time.timeScale = 0f;
            gamePaused = true;

            if (Music.Instance != null)
            {
                Music.Instance.StartCoroutine("VolumeDown");
            }

            anim.SetTrigger("Show");
        }
    }

    public void SetSelectedButton()
    {
        EventSystem.current.SetSelectedGameObject(resumeButton);
    }

    public void ResumeButton()
    {
        anim.SetTrigger("Hide");
    }

    public void ResumeGame()
    {
        Cursor.visible = false;
        InGameGUI.Instance.IndicatorsAnimation(true);
        gamePaused = false;
        Time.timeScale = 1f;
        if (Music.Instance != null)
        {
            Music.Instance.StartCoroutine("VolumeUp");
        }
    }

    public void PauseGameTutorial()
    {
        Cursor.visible = true;
        gamePaused = true;
        Time.timeScale = 0f;
        if (Music.Instance != null)
        {
            Music.Instance.StartCoroutine("VolumeDown");
        }
    }

    public void ResumeGameTutorial()
    {
        Cursor.visible = false;
        gamePaused = false;
        Time.timeScale = 1f;
        if (Music.Instance)
        {
            Music.Instance.StartCoroutine("VolumeUp");
        }
    }
}
