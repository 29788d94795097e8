/*
 * Runs an in-game tutorial where trigger zones call EnterTrigger with a name. EnterTrigger pauses
 * the game, shows the matching hint screen and records the key or pad control that closes it.
 * Update waits for that input, closes the screen, resumes play and, for most screens, performs the
 * taught ability, so the closing press also counts as the move. Bindings come from PlayerPrefs and
 * ControlManagerPadKeys, or from the test fields in test mode, and pad sprites are picked to match
 * pad type and profile. The first input-device change sets up input; later changes reload the
 * scene after one second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using InControl;

public class TutController : MonoBehaviour
{
    private static TutController instance = null;
    public static TutController Instance { get { return instance; } }

    NewController playerController;
    public PauseGame pauseGameScript;

    public GameObject points;
    public GameObject stunningFart;
    public GameObject matches;
    public GameObject lifes;
    public GameObject progressBar;
    public GameObject bonusPanel;
    BoostersController boosterController;
    /// <summary>
    /// Kept false by WaitBeforeCanCloseWindow for half a second after each Pause; Update ignores
    /// closing input until it turns true.
    /// </summary>
    bool canCloseWindow;
    /// <summary>
    /// Key that closes the current screen; keyPadToResume is its pad counterpart. ShowScreen sets
    /// both, and ShowKeys draws the matching hint from them.
    /// </summary>
    KeyCode keyToResume;
    KeyCode jumpKey;
    KeyCode fartDashKey;
    KeyCode stopEnemyKey;
    KeyCode fartJumpKey;
    /// <summary>
    /// Screen now shown; Update branches on its GameObject name, which starts with an underscore,
    /// unlike the trigger names EnterTrigger receives.
    /// </summary>
    GameObject currentScreen;

    public GameObject screenJump;
    public GameObject screenDoubleJump;
    public GameObject screenClimb;
    public GameObject screenfartDash;
    public GameObject screenStopEnemy;
    public GameObject screenfartJump;
    public GameObject screenMatches;
    public GameObject screenBonus;

    /// <summary>
    /// True only while the matches screen is up, which closes on any key instead of a bound one.
    /// </summary>
    bool anyKey;

    public InputHandler.InputType inputType;
    public InputHandler.InputType inputTypePrevious;
    public InputHandler.PadType padType;
    InputDevice pad;
    InputControlType jumpPad;
    InputControlType fartyJumpPad;
    InputControlType fartyDashPad;
    InputControlType slowEnemyPad;
    InputControlType keyPadToResume;
    /// <summary>
    /// Profile 1 puts the three fart abilities on the D-pad; any other value uses face buttons,
    /// both in SetupPad's test layout and in AssignPadKeys.
    /// </summary>
    int padProfileNumber;
    string jumpPadString;
    string fartyJumpPadString;
    string fartyDashPadString;
    string slowEnemyPadString;

    Sprite jumpPadImage;
    Sprite fartyJumpPadImage;
    Sprite fartyDashPadImage;
    Sprite slowEnemyPadImage;

    [Header("xbox")]
    public Sprite xboxAction1;
    public Sprite xboxAction2;
    public Sprite xboxAction3;
    public Sprite xboxAction4;
    [Header("ps")]
    public Sprite psAction1;
    public Sprite psAction2;
    public Sprite psAction3;
    public Sprite psAction4;

    [Header("dpads")]
    public Sprite dPadUp;
    public Sprite dPadRight;
    public Sprite dPadLeft;

    [Header("test vars")]
    public bool test;
    public InputHandler.InputType testInputType;
    public InputHandler.PadType testPadType;
    public int testPadProfileNumber;

    bool init;
    bool waitingForRestart;
    /// <summary>
    /// The first InputWasChanged call sets up input; each later one may schedule a scene reload.
    /// </summary>
    bool firstInputChange = true;


    /// <summary>
    /// Keeps a single instance: a later copy destroys its whole GameObject and returns before
    /// taking over Instance.
    /// </summary>
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {

        playerController = PlayerAbilities.Instance.gameObject.GetComponent<NewController>();
        boosterController = GameObject.Find("BoosterController").GetComponent<BoostersController>();
        test = GameControler.Instance.test;

        // Outside test mode, input setup waits for InputWasChanged and the player cannot move
        // until a screen is closed; test mode enables movement at once with the test settings.
        if (!test)
        {
            boosterController.tutorial = true;
            boosterController.stopEnemyTutorial = true;
            playerController.enabled = false;
        }
        else
        {
            boosterController.tutorial = false;
            playerController.enabled = true;

            inputType = testInputType;
            padProfileNumber = testPadProfileNumber;
            padType = testPadType;


            //keys
            if (inputType == InputHandler.InputType.keyboard)
            {
                // Each PlayerPrefs entry must hold a KeyCode name; Enum.Parse throws otherwise,
                // and Start stops here.
                jumpKey = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("Jump"));
                fartDashKey = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("FartyDash"));
                stopEnemyKey = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("SlowEnemy"));
                fartJumpKey = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("FartyJump"));
            }
            else if (inputType == InputHandler.InputType.pad)
            {
                SetupPad();
                AssignPadKeys();
            }


        }


        // Hides the HUD at start; triggers later show parts of it again, such as the matches
        // panel.
        TurnOffEverything();

    }



    /// <summary>
    /// Called only by the first InputWasChanged; it loads keyboard and pad bindings both, so either
    /// device is ready.
    /// </summary>
    void SetInputType()
    {
        inputType = InputHandler.Instance.inputType;
        inputTypePrevious = inputType;

        SetupKeyboard();
        SetupPad();

        AssignPadKeys();
        init = true;
        print("input type on start tutorial: " + inputType);
    }

    void SetupKeyboard()
    {
        jumpKey = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("Jump"));
        fartDashKey = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("FartyDash"));
        stopEnemyKey = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("SlowEnemy"));
        fartJumpKey = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("FartyJump"));
    }

    void SetupPad()
    {
        pad = InputHandler.Instance.pad;

        // Test mode ignores stored bindings and picks a fixed layout from padProfileNumber; these
        // controls must match the sprites AssignPadKeys picks for the same profile.
        if (!test)
        {
            padProfileNumber = PlayerPrefs.GetInt("padProfileNumber");
            padType = InputHandler.Instance.padType;
            jumpPad = ControlManagerPadKeys.Instance.jumpPad;
            fartyJumpPad = ControlManagerPadKeys.Instance.fartyJumpPad;
            fartyDashPad = ControlManagerPadKeys.Instance.fartyDashPad;
            slowEnemyPad = ControlManagerPadKeys.Instance.slowEnemyPad;
        }
        else
        {
            if (padProfileNumber == 1)
            {
                jumpPad = InputControlType.Action1;
                fartyJumpPad = InputControlType.DPadUp;
                fartyDashPad = InputControlType.DPadRight;
                slowEnemyPad = InputControlType.DPadLeft;
            }
            else
            {
                jumpPad = InputControlType.Action1;
                fartyJumpPad = InputControlType.Action4;
                fartyDashPad = InputControlType.Action2;
                slowEnemyPad = InputControlType.Action3;
            }
        }
    }
    void AssignPadKeys()
    {
        // xbox uses the Xbox sprites, other uses the PS ones; any other pad type leaves the
        // sprites unchanged. Example: profile 2 on an xbox pad gives fartyDash xboxAction2,
        // matching Action2 in SetupPad's test layout.
        switch (padType)
        {
            case InputHandler.PadType.xbox:
                if (padProfileNumber == 1)
                {
                    jumpPadImage = xboxAction1;
                    fartyJumpPadImage = dPadUp;
                    fartyDashPadImage = dPadRight;
                    slowEnemyPadImage = dPadLeft;
                }
                else
                {
                    jumpPadImage = xboxAction1;
                    fartyJumpPadImage = xboxAction4;
                    fartyDashPadImage = xboxAction2;
                    slowEnemyPadImage = xboxAction3;
                }
                break;
            case InputHandler.PadType.other:
                if (padProfileNumber == 1)
                {
                    jumpPadImage = psAction1;
                    fartyJumpPadImage = dPadUp;
                    fartyDashPadImage = dPadRight;
                    slowEnemyPadImage = dPadLeft;
                }
                else
                {
                    jumpPadImage = psAction1;
                    fartyJumpPadImage = psAction4;
                    fartyDashPadImage = psAction2;
                    slowEnemyPadImage = psAction3;
                }
                break;
        }
    }

    void Update()
    {

        // Close input is read only while the game is paused and the half-second delay has passed.
        if (canCloseWindow && pauseGameScript.gamePaused)
        {
            //keyboard control up
            if (((Input.GetKeyDown(keyToResume)
                  || (inputType == InputHandler.InputType.pad && pad.GetControl(keyPadToResume).WasPressed))
                && !anyKey))
            {
                HideScreen();
                Resume();
                // Only this branch allows normal pausing again; the any-key branch leaves
                // pauseAllowed unchanged.
                PauseGame.Instance.pauseAllowed = true;

                //special action
                switch (currentScreen.name)
                {
                    case "_jump":
                        PlayerAbilities.Instance.Jump();
                        TurnOffEverything();
                        break;
                    case "_doubleJump":
                        PlayerAbilities.Instance.Jump();
                        TurnOffEverything();
                        break;
                    case "_climb":
                        TurnOffEverything();
                        break;
                    case "_fartDash":
                        boosterController.tutorial = false;
                        boosterController.UsePowerDash();
                        TurnOffEverything();
                        break;
                    case "_stopEnemy":
                        // Lowers the enemy's default speed by 15 before the slow coroutine starts;
                        // the speedUpEnemy trigger had raised it by 11.
                        Enemy.Instance.defaultEnemySpeed -= 15f;

                        StartCoroutine(boosterController.SlowCoroutine());
                        TurnOffEverything();
                        break;
                    case "_fartJump":
                        boosterController.tutorial = false;
                        boosterController.UsePowerJump();
                        TurnOffEverything();
                        break;
                    case "_bonus":
                        TurnOffEverything();
                        break;
                }
            }
            else if ((Input.anyKeyDown && anyKey) || (inputType == InputHandler.InputType.pad && pad.AnyButton.WasPressed && anyKey))
            {
                HideScreen();
                Resume();
                switch (currentScreen.name)
                {
                    case "_matches":
                        TurnOffEverything();
                        // Clears anyKey so later screens again need their own key; the controller
                        // is disabled again because HideScreen just enabled it.
                        anyKey = false;

                        playerController.enabled = false;
                        break;

                }
            }
        }

    }

    /// <summary>
    /// Entry point for trigger zones, keyed by the zone's GameObject name. A name not listed below
    /// leaves pauseAllowed false.
    /// </summary>
    public void EnterTrigger(string screenName)
    {
        // Blocks the normal pause menu while a hint is up; it is allowed again when the screen is
        // closed with its key, or at once for a trigger that shows no screen.
        PauseGame.Instance.pauseAllowed = false;
        switch (screenName)
        {
            case "jump":
                Pause();
                ShowScreen(screenName);
                break;
            case "doubleJump":
                Pause();
                ShowScreen(screenName);
                break;
            case "climb":
                Pause();
                ShowScreen(screenName);
                break;
            case "disableController":
                // Hides the HUD, freezes the player and turns booster tutorial mode back on,
                // without showing a screen.
                TurnOffEverything();
                playerController.enabled = false;
                boosterController.tutorial = true;
                PauseGame.Instance.pauseAllowed = true;
                break;
            case "fartDash":
                //turn on boosters
                Pause();
                // Runs before matches is shown so that panel is the only HUD part visible.
                TurnOffEverything();
                matches.SetActive(true);
                ShowScreen(screenName);
                break;
            // Moves the enemy 15 units left of the player on x, keeping its y with z set to 0, and
            // raises its default speed by 11. Example: player at x 40 puts the enemy at x 25.
            case "speedUpEnemy":
                //move enemy closer
                Enemy.Instance.gameObject.transform.position = new Vector3(PlayerAbilities.Instance.transform.position.x - 15, Enemy.Instance.gameObject.transform.position.y);
                //speed up enemy
                Enemy.Instance.defaultEnemySpeed += 11;
                PauseGame.Instance.pauseAllowed = true;
                break;
            case "stopEnemy":
                // No pause here; the coroutine shows the screen, and ShowScreen's stopEnemy case
                // pauses once the enemy catches up.
                StartCoroutine(WaitBeforeEnemyWillBeClose());
                break;
            case "fartJump":
                Pause();
                matches.SetActive(true);
                ShowScreen(screenName);
                break;
            case "matches":
                Pause();
                ShowScreen(screenName);
                break;
            case "bonus":
                Pause();
                ShowScreen(screenName);
                break;
        }

    }
    /// <summary>
    /// Each case shows its screen and records it in currentScreen, then sets the close controls
    /// before ShowKeys, which reads them. Jump, double jump, climb and bonus also disable the
    /// player controller until HideScreen.
    /// </summary>
    void ShowScreen(string whichScreen)
    {
        switch (whichScreen)
        {
            case "jump":
                screenJump.SetActive(true);
                currentScreen = screenJump;
                keyToResume = jumpKey;
                keyPadToResume = jumpPad;

                ShowKeys();

                playerController.enabled = false;
                break;
            case "doubleJump":
                screenDoubleJump.SetActive(true);
                currentScreen = screenDoubleJump;
                keyToResume = jumpKey;
                keyPadToResume = jumpPad;

                ShowKeys();

                playerController.enabled = false;
                break;
            case "climb":
                screenClimb.SetActive(true);
                currentScreen = screenClimb;
                keyToResume = jumpKey;
                keyPadToResume = jumpPad;

                ShowKeys();

                playerController.enabled = false;
                break;
            case "fartDash":
                screenfartDash.SetActive(true);
                currentScreen = screenfartDash;
                keyToResume = fartDashKey;
                keyPadToResume = fartyDashPad;

                ShowKeys();

                break;
            case "stopEnemy":
                // Only this case pauses, because it is reached from WaitBeforeEnemyWillBeClose
                // instead of through EnterTrigger.
                Pause();
                boosterController.stopEnemyTutorial = true;
                stunningFart.SetActive(true);
                screenStopEnemy.SetActive(true);
                currentScreen = screenStopEnemy;
                keyToResume = stopEnemyKey;
                keyPadToResume = slowEnemyPad;

                ShowKeys();

                break;
            case "fartJump":
                screenfartJump.SetActive(true);
                currentScreen = screenfartJump;
                keyToResume = fartJumpKey;
                keyPadToResume = fartyJumpPad;

                ShowKeys();

                break;
            case "matches":
                screenMatches.SetActive(true);
                currentScreen = screenMatches;
                // No close key or hint image; Update's any-key branch closes this screen.
                anyKey = true;

                break;
            case "bonus":
                screenBonus.SetActive(true);
                currentScreen = screenBonus;
                keyToResume = jumpKey;
                keyPadToResume = jumpPad;

                ShowKeys();

                playerController.enabled = false;
                break;
        }

    }

    /// <summary>
    /// In pad mode the close control is compared with each binding in order, so if two abilities
    /// share a control the first match wins. Keyboard mode shows the KeyCode name as text. Each
    /// screen must carry a ShowKeyOnTutorialScreen component.
    /// </summary>
    void ShowKeys()
    {
        if (inputType == InputHandler.InputType.pad)
        {
            if (keyPadToResume == jumpPad)
            {
                currentScreen.GetComponent<ShowKeyOnTutorialScreen>().ShowKeyImage(jumpPadImage);
            }
            else if (keyPadToResume == fartyJumpPad)
            {
                currentScreen.GetComponent<ShowKeyOnTutorialScreen>().ShowKeyImage(fartyJumpPadImage);
            }
            else if (keyPadToResume == fartyDashPad)
            {
                currentScreen.GetComponent<ShowKeyOnTutorialScreen>().ShowKeyImage(fartyDashPadImage);
            }
            else if (keyPadToResume == slowEnemyPad)
            {
                currentScreen.GetComponent<ShowKeyOnTutorialScreen>().ShowKeyImage(slowEnemyPadImage);
            }
        }
        else
        {
            print("show keyboard keys: " + keyToResume.ToString());
            currentScreen.GetComponent<ShowKeyOnTutorialScreen>().ShowTextInKey(keyToResume.ToString());
        }

    }
    void Pause()
    {
        pauseGameScript.PauseGameTutorial();
        // WaitForSecondsRealtime ignores Time.timeScale, so the half-second delay runs even while
        // the game is paused.
        StartCoroutine(WaitBeforeCanCloseWindow());
    }
    void Resume()
    {
        pauseGameScript.ResumeGameTutorial();
    }
    void HideScreen()
    {
        currentScreen.SetActive(false);
        // Every close gives control back to the player.
        playerController.enabled = true;

    }
    void TurnOffEverything()
    {
        points.SetActive(false);
        stunningFart.SetActive(false);
        matches.SetActive(false);
        lifes.SetActive(false);
        progressBar.SetActive(false);
        bonusPanel.SetActive(false);
    }
    /// <summary>
    /// Unlike TurnOffEverything, leaves bonusPanel as it is.
    /// </summary>
    void TurnOnEverything()
    {
        points.SetActive(true);
        stunningFart.SetActive(true);
        matches.SetActive(true);
        lifes.SetActive(true);
        progressBar.SetActive(true);
    }

    IEnumerator WaitBeforeCanCloseWindow()
    {
        canCloseWindow = false;
        yield return new WaitForSecondsRealtime(0.5f);
        canCloseWindow = true;
    }

    IEnumerator WaitBeforeEnemyWillBeClose()
    {
        bool enemyIsFar = true;
        while (enemyIsFar)
        {
            // Positive while the player is right of the enemy. Example: player x 100 and enemy x
            // 85 give 15, so waiting goes on; when the enemy reaches x 100 the value is 0 and the
            // loop ends.
            float distanceToEnemy = PlayerAbilities.Instance.transform.position.x - Enemy.Instance.transform.position.x;
            if (distanceToEnemy > 0)
            {
                enemyIsFar = true;
            }
            else
            {
                enemyIsFar = false;
            }

            yield return null;

        }
        ShowScreen("stopEnemy");
    }

    /// <summary>
    /// The first call sets up input and hands the pad to NewController; later calls start one
    /// pending reload at most, guarded by waitingForRestart.
    /// </summary>
    public void InputWasChanged()
    {
        print("InputWasChanged");
        if (firstInputChange)
        {
            firstInputChange = false;
            SetInputType();
            NewController.Instance.SetupPad(InputHandler.Instance.pad);
        }
        else if (!waitingForRestart)
        {
            StartCoroutine(WaitAndLoadLevelAgain(inputType));
        }

    }

    /// <summary>
    /// Captures inputType when scheduled; after one real second it reloads the active scene only if
    /// the field still holds that value, and otherwise just resumes.
    /// </summary>
    IEnumerator WaitAndLoadLevelAgain(InputHandler.InputType _inputType)
    {
        waitingForRestart = true;
        yield return new WaitForSecondsRealtime(1f);

        if (inputType == _inputType)
        {
            Resume();
            PauseGame.Instance.ResumeGame();
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        else
        {
            Resume();
        }

        // Cleared after either outcome so a later change can schedule again.
        waitingForRestart = false;
    }



}
