/*
 * Credits scene singleton: on Start it plays the credits music and shows the cursor.
 * LoadWinScreen, reached from the button and camera callbacks, runs once: it fades the screen and,
 * after one second, loads either MainMenu or the Win scene through GameControler.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class CreditsController : MonoBehaviour
{
    public static CreditsController Instance { get { return instance; } }
    static CreditsController instance = null;
    public Animator fadeScreen;
    private bool clicked;
    [SerializeField] private bool returnToMainMenu;

    private void Awake()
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
    }

    private void Start()
    {
        Music.Instance.PlayMusic("credits");
        Cursor.visible = true;
    }

    public void LoadWinScreen()
    {
        // clicked turns later calls into no-ops, so the fade trigger and the scene load happen
        // once even if several callbacks fire.
        if (!clicked)
        {
            clicked = true;
            FadeScreen();
            // returnToMainMenu is set in the Inspector; the other path also runs GameControler's
            // achievement and analytics reporting for the win.
            if (returnToMainMenu)
            {
                StartCoroutine(WaitAndLoad(1f, "MainMenu"));
            }
            else
            {
                GameControler.Instance.LoadWinScene(1f);
            }
            
        }
    }

    IEnumerator WaitAndLoad(float waitTime, string sceneName)
    {
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene(sceneName);
    }

    public void FadeScreen()
    {
        fadeScreen.SetTrigger("Fade");
    }
}
