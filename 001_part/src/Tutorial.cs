/*
 * Drives a numbered tutorial made for one platform group. Awake keeps the object only when the
 * platform field matches the running platform, caching scene objects by path; otherwise it
 * deactivates itself and the screens' parent. ShowScreen takes a 1-based number, shows and pauses
 * most screens and starts UnpauseOnButtonClick. That coroutine waits until run drops through
 * SetRunFalse, a key or a booster flag, then resumes play and applies the taught effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public GameObject[] screens;
    PauseGame pauseGameScript;
    GameObject buttonsAndPoints;
    GameObject jumpButton;
    GameObject stopEnemyButton;
    GameObject turboJumpButton;
    GameObject pauseButton;
    GameObject player;
    GameObject enemy;
    BoostersController boosterController;

    public bool run;

    public string platform;
    bool standalone;


    void Awake()
    {
        // Only these four platforms count as standalone; any other, including other editors,
        // counts as mobile.
        if (Application.platform == RuntimePlatform.WindowsPlayer
            || Application.platform == RuntimePlatform.OSXPlayer
            || Application.platform == RuntimePlatform.WindowsEditor
            || Application.platform == RuntimePlatform.WebGLPlayer)
        {
            standalone = true;
        }
        else
        {
            standalone = false;
        }

        // platform must be exactly "standalone" or "mobile"; any other value, or a mismatch with
        // the running platform, disables this tutorial.
        if (platform == "standalone" && standalone ||
        platform == "mobile" && !standalone)
        {
            pauseGameScript = GameObject.Find("TimeControl").GetComponent<PauseGame>();
            buttonsAndPoints = GameObject.Find("Canvas/Buttons");
            jumpButton = GameObject.Find("Canvas/Buttons/JumpButton");
            stopEnemyButton = GameObject.Find("Canvas/Buttons/SlowDownButton");
            turboJumpButton = GameObject.Find("Canvas/Buttons/FastClimbingButton");
            pauseButton = GameObject.Find("Canvas/Buttons/PauseButton");
            player = GameObject.FindGameObjectWithTag("Player");
            enemy = GameObject.Find("Enemy");
            boosterController = GameObject.Find("BoosterController").GetComponent<BoostersController>();
        }
        else
        {
            gameObject.SetActive(false);
            // Uses the first screen's parent, so screens must not be empty.
            screens[0].transform.parent.gameObject.SetActive(false);
        }
    }

    public void ShowScreen(int screenNumber)
    {
        // Callers pass 1-based numbers. Example: ShowScreen(4) becomes case 3 and only moves the
        // enemy; ShowScreen(12) becomes case 11 and only hides the jump button.
        screenNumber--;

        switch (screenNumber)
        {
            case 0:
                screens[screenNumber].SetActive(true);
                pauseGameScript.PauseGameTutorial();

                buttonsAndPoints.SetActive(true);
                stopEnemyButton.SetActive(false);
                turboJumpButton.SetActive(false);
                pauseButton.SetActive(false);
                jumpButton.SetActive(false);

                StartCoroutine("UnpauseOnButtonClick", screenNumber);
                break;

            case 11:
                jumpButton.SetActive(false);
                break;
            case 1:
                screens[screenNumber].SetActive(true);
                pauseGameScript.PauseGameTutorial();
                jumpButton.SetActive(false);

                StartCoroutine("UnpauseOnButtonClick", screenNumber);
                break;

            case 2:
                screens[screenNumber].SetActive(true);
                pauseGameScript.PauseGameTutorial();
                jumpButton.SetActive(false);

                StartCoroutine("UnpauseOnButtonClick", screenNumber);
                break;
            case 3:
                // Puts the enemy 15 units left of the player on x without pausing or showing a
                // screen.
                enemy.transform.position = new Vector3(player.transform.position.x - 15, enemy.transform.position.y, enemy.transform.position.z);
                break;

            case 4:
                screens[screenNumber].SetActive(true);
                pauseGameScript.PauseGameTutorial();

                jumpButton.SetActive(false);
                stopEnemyButton.SetActive(true);

                StartCoroutine("UnpauseOnButtonClick", screenNumber);
                break;

            case 5:
                screens[screenNumber].SetActive(true);
                pauseGameScript.PauseGameTutorial();

                jumpButton.SetActive(false);
                stopEnemyButton.SetActive(false);
                turboJumpButton.SetActive(true);

                StartCoroutine("UnpauseOnButtonClick", screenNumber);
                break;

            case 6:
                screens[screenNumber].SetActive(true);
                // The last screen enables its Animator, hides all buttons and does not pause.
                screens[screenNumber].GetComponent<Animator>().enabled = true;
                buttonsAndPoints.SetActive(false);

                StartCoroutine("UnpauseOnButtonClick", screenNumber);
                break;

        }


    }
    /// <summary>
    /// Sets run before the delay, so a SetRunFalse from an earlier screen does not carry over,
    /// while one made during the delay ends the wait at once.
    /// </summary>
    IEnumerator UnpauseOnButtonClick(int screenNumber)
    {
        run = true;

        //wait half a second after animation
        float wait = 0.5f;
        // Counts unscaledDeltaTime, so the 0.5 s delay is independent of Time.timeScale.
        while (wait > 0)
        {
            yield return null;
            wait -= Time.unscaledDeltaTime;
        }

        switch (screenNumber)
        {
            // Screens 0 and 1 only show the jump button and wait; they neither hide the screen nor
            // resume here.
            case 0:
                jumpButton.SetActive(true);
                while (run)
                    yield return null;
                break;
            case 1:
                jumpButton.SetActive(true);
                while (run)
                    yield return null;
                break;

            case 2:
                while (run)
                    yield return null;
                jumpButton.SetActive(true);
                screens[screenNumber].SetActive(false);
                pauseGameScript.ResumeGameTutorial();
                break;

            case 4:
                while (run)
                {
                    // Standalone waits for the 3 key, mobile for the booster's fartActive flag.
                    if (standalone)
                    {
                        if (Input.GetKeyDown(KeyCode.Alpha3))
                        {
                            run = false;
                        }
                    }
                    else
                    {
                        if (boosterController.fartActive)
                        {
                            run = false;
                        }
                    }
                    yield return null;
                }

                // Sets the enemy's actual speed to 10 before starting the slow effect.
                enemy.GetComponent<Enemy>().actualMoveSpeed = 10f;
                boosterController.UseSlowEnemy();

                jumpButton.SetActive(true);
                screens[screenNumber].SetActive(false);
                pauseGameScript.ResumeGameTutorial();
                break;

            case 5:
                // Same pattern with the 4 key or matchesActive, followed by the power jump.
                while (run)
                {
                    if (standalone)
                    {
                        if (Input.GetKeyDown(KeyCode.Alpha4))
                        {
                            run = false;
                        }
                    }
                    else
                    {
                        if (boosterController.matchesActive)
                        {
                            run = false;
                        }
                    }
                    yield return null;
                }

                boosterController.UsePowerJump();

                jumpButton.SetActive(true);
                screens[screenNumber].SetActive(false);
                pauseGameScript.ResumeGameTutorial();
                turboJumpButton.SetActive(false);
                break;
            case 6:
                // Scaled WaitForSeconds advances only while Time.timeScale is above zero; then the
                // coroutine waits for scene "1" to finish loading.
                yield return new WaitForSeconds(1.5f);

                AsyncOperation async = Application.LoadLevelAsync("1");
                yield return async;
                break;

        }
    }

    /// <summary>
    /// Ends the wait in any running UnpauseOnButtonClick; for screens 0 to 2 it is the only way
    /// out.
    /// </summary>
    public void SetRunFalse()
    {
        run = false;
    }
}
