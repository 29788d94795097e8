/*
 * Persistent singleton that carries run state across scene loads: difficulty, level index, lives,
 * checkpoint, green bean counts and analytics counters. Menu calls SetLevelHard or SetLevelHarder,
 * which reset the stats and load the level or the tutorial. After every scene load, OnLevelStart
 * sorts the scene into gameplay, Win or other. For gameplay it thins out matches, finds
 * checkpoints, sets up the GUI and starts an intro coroutine that hands control to the player.
 * During play, Loose, Win, AddGreenBean, AddHeart and SaveGreenBeansOnCheckpoint update the
 * counts. PlayLevelAgain reloads the level and either keeps or resets them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class GameControler : MonoBehaviour
{
    public static GameControler Instance { get { return instance; } }
    static GameControler instance = null;

    /// <summary>
    /// hard plays with checkpoints and lives; harder disables all three checkpoints and hides the
    /// hearts.
    /// </summary>
    public enum Difficulty { hard, harder };
    public Difficulty difficulty;

    /// <summary>
    /// Values 1 to 3 select checkpoint1 to checkpoint3 in MovePlayerToCheckpoint and
    /// HideGeenBeansBeforeCheckpoint; any other positive value leaves the player at the scene spawn
    /// and uses x = 0 as the bean cutoff.
    /// </summary>
    public int startFromCheckpoint; //0-poczatek, 1-checkpoint1, 2-checkpoint2

    /// <summary>
    /// Running bean count for the current attempt, raised by AddGreenBean and shown in the GUI. It
    /// is copied into allGreenBeansCollected by SaveGreenBeansOnCheckpoint, by Win, and by Loose on
    /// a hard run that started from a checkpoint.
    /// </summary>
    public int greenBeansCollectedToCheckpoint;
    /// <summary>
    /// Banked bean count, reported to achievements and analytics in LoadWinScene.
    /// </summary>
    public int allGreenBeansCollected;
    /// <summary>
    /// Number of active BoxBonus objects when the level starts; it is the divisor of the analytics
    /// percentage.
    /// </summary>
    public int allGreenBeansInLevel;
    
    /// <summary>
    /// Build index of the level; its ToString also serves as the analytics level name and, in Win,
    /// as a scene name.
    /// </summary>
    public int levelToLoad;
    
    /// <summary>
    /// While true, every level load goes to the Tutorial scene instead of levelToLoad.
    /// </summary>
    public bool tutorial;
    
    /// <summary>
    /// True only after LoadSceneFromMenu; PlayLevelAgain and LoadSceneFromBeggining clear it.
    /// </summary>
    public bool firstTry;

    private GameObject[] matches;

    /// <summary>
    /// Percent chance, against a 0–99 roll, that each replaceable match is kept; it is halved when
    /// Saver holds more than 10 matches.
    /// </summary>
    public int spawnMatchChanceDefault = 20;
    private int spawnMatchChance = 20;

    public int lifes = 3; //znajduje sie tu, zeby nie bylo resetowane przy ponownym wejsciu w poziom

    //Analytics
    public int analyticsMatchesUsedInLevel;
    /// <summary>
    /// Incremented in Loose and sent with the quit and win events.
    /// </summary>
    public int analyticsDeathsInLevel;
    /// <summary>
    /// Written by progression trigger zones and sent with each failure event.
    /// </summary>
    public int analyticsCheckpoint;
    [HideInInspector]
    public bool startFromLevelSelection;

    /// <summary>
    /// When test is set, Awake applies these values; recordMode additionally skips the intro, the
    /// analytics and the normal loss handling.
    /// </summary>
    [Header("Test")]
    public bool test;
    public bool recordMode;
    public int testStartFromCheckpoint;
    public int testLifes;
    public Difficulty testDifficulty;
    public bool testTutorial;

    /// <summary>
    /// Looked up by tag in every gameplay scene. A gameplay scene without an object for one of the
    /// three tags makes FindCheckpoints fail before the GUI is set up.
    /// </summary>
    private Checkpoint checkpoint1;
    private Checkpoint checkpoint2;
    private Checkpoint checkpoint3;

    /// <summary>
    /// Set on each scene load and checked by PadAttached and PadDetached.
    /// </summary>
    private string currentSceneName;

    private void Awake()
    {
        // A duplicate returns before DontDestroyOnLoad and the sceneLoaded subscription, so only
        // the first instance persists and handles scene loads.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        
        DontDestroyOnLoad(this);

        // A new game is detected when levels[0] has highscore 0 and there are no gold beans.
        // Saver.Instance must already exist when this Awake runs.
        if (Saver.Instance.levels[0].highscore == 0 && Saver.Instance.goldBeans == 0)    //jeżeli rozpoczyna się nową grę
        {
            tutorial = true; //włącza się tutorial
        }

        if (test)
        {
            startFromCheckpoint = testStartFromCheckpoint; 
            difficulty = testDifficulty;
            // Test mode sets levelToLoad to the open scene's index, so replays reload the scene
            // under test.
            levelToLoad = SceneManager.GetActiveScene().buildIndex;
            lifes = testLifes;
            tutorial = testTutorial;
            print("-----------TEST W GAME CONTROLLER---------------------");
        }

        // Because the object persists, OnLevelStart runs after every later scene load, menus
        // included.
        SceneManager.sceneLoaded += OnLevelStart;
    } 
    

    public void SetLevelHard(int _levelToLoad)
    {
        difficulty = Difficulty.hard;
        levelToLoad = _levelToLoad;
        
        LoadSceneFromMenu();
    }

    public void SetLevelHarder(int _levelToLoad)
    {
        difficulty = Difficulty.harder;
        levelToLoad = _levelToLoad;
        // Indexes Saver.levels by levelToLoad, so the level number must be within that array.
        Saver.Instance.levels[levelToLoad].harderPlayed = true;
        LoadSceneFromMenu();
    }

    public void LoadSceneFromMenu()
    {
        // Resets both stat sets. The tutorial flag takes precedence over levelToLoad when choosing
        // the scene.
        ResetLevelStats();
        ResetAnalyticsStats();
        firstTry = true;
        if (tutorial==false)
        {
            SceneManager.LoadScene(levelToLoad);
        }
        else
        {
            SceneManager.LoadScene("Tutorial");
        }
    }

    /// <summary>
    /// Returns to a fresh start of the level: checkpoint 0, both bean counts 0, timeScale 1 to undo
    /// any pause, and full lives from Saver. Steam stats are reset only if that singleton exists.
    /// </summary>
    public void ResetLevelStats()
    {
        startFromCheckpoint = 0;
        greenBeansCollectedToCheckpoint = 0;
        allGreenBeansCollected = 0;
        Time.timeScale = 1;
        lifes = Saver.Instance.maxLifes;

        if (SteamAchivements.Instance)
        {
            SteamAchivements.Instance.ResetStatsBeforeRun();
        }
    }

    private void ResetAnalyticsStats()
    {
        analyticsMatchesUsedInLevel = 0;
        analyticsDeathsInLevel = 0;
        analyticsCheckpoint = 0;
    }

    private void OnLevelStart(Scene scene, LoadSceneMode mode)
    {
        currentSceneName = scene.name;

        // Anything not listed, and no multiplayer level, counts as a single-player level, so a new menu-type scene must be added
        // here or it will look for checkpoints and matches.
        if ((currentSceneName != "MainMenu") && (currentSceneName != "Win") && (currentSceneName != "Credits") && (currentSceneName != "EndGame")&& (currentSceneName != "GameCompleted") && !MultiplayerController.Instance)
        {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.None;
            Cursor.lockState = CursorLockMode.Confined;
            // Pause and the fart warning stay off until the intro coroutine re-enables pausing.
            PauseGame.Instance.pauseAllowed = false;
            StunningFartsWarning.EnableWarning = false;

            // Counted before HideGeenBeansBeforeCheckpoint runs, so beans behind the checkpoint
            // are still included; inactive objects are not found.
            allGreenBeansInLevel = GameObject.FindGameObjectsWithTag("BoxBonus").Length;
            Debug.Log("W poziomie jest :" + allGreenBeansInLevel + " fasolek.");

            MatchesPlacement();
            // Must run before the difficulty switch, which reads all three checkpoint fields.
            FindCheckpoints();

            InGameGUI.Instance.SetCheckpointCounterActive(false);
            InGameGUI.Instance.SetOnStartRunActive(false);
            InGameGUI.Instance.SetIndicatorsActive(false);
            InGameGUI.Instance.UpdateGreenBeanText(allGreenBeansCollected);
            if (difficulty == Difficulty.hard)
            {
                InGameGUI.Instance.SetGreenBeansActive(true);
            }
            else
            {
                InGameGUI.Instance.SetGreenBeansActive(false);
            }

            // Input stays off until an intro coroutine or record mode enables it.
            NewController.Instance.enabled = false;
            
            // Equivalent to !test || !recordMode, so only the test-plus-record combination takes
            // the other branch.
            if (!test || test && !recordMode)
            {

                AnalyticsEvent.LevelStart(levelToLoad.ToString(), null);

                switch (difficulty)
                {
                    case Difficulty.hard:
                        if (startFromCheckpoint > 0)
                        {
                            MovePlayerToCheckpoint();
                            StartCoroutine(StartFromCheckpoint());
                        }
                        else
                        {
                            StartCoroutine(StartFromBeginning());
                        }
                        break;
                    case Difficulty.harder:
                        // The harder path always starts from the beginning and never moves the
                        // player, whatever startFromCheckpoint holds.
                        checkpoint1.gameObject.SetActive(false);
                        checkpoint2.gameObject.SetActive(false);
                        checkpoint3.gameObject.SetActive(false);
                        InGameGUI.Instance.SetHeartsActive(false);
                        StartCoroutine(StartFromBeginning());
                        break;
                }
            }
            else if ((test) && (recordMode))
            {
                // Record mode places the player at once and arms the enemy, with no intro and no
                // analytics event.
                MovePlayerToCheckpoint();
                NewController.Instance.enabled = true;
                Enemy.Instance.enemyCanKill = true;
            }
        }
        else if (scene.name == "Win")
        {
            // The Win scene shows the cursor; WinController's test flag is cleared only outside
            // test mode.
            Cursor.visible = true;
            if (!test)
            {
                WinController.Instance.test = false;
            }
        }
        else
        {
            // MainMenu, Credits, EndGame, GameCompleted and, while a MultiplayerController exists,
            // every other scene land here with a hidden, confined cursor.
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.None;
            Cursor.lockState = CursorLockMode.Confined;
        }
    }

    /// <summary>
    /// Freezes the player and the enemy, hides the beans already passed and shows the checkpoint
    /// counter for 2.7 s of scaled time. It then restores movement, input, enemy kills and pausing.
    /// </summary>
    IEnumerator StartFromCheckpoint()
    {
        PlayerAbilities.Instance.move = false;
        Enemy.Instance.moveRight = false;
        CameraFollow.Instance.follow = true;
        HideGeenBeansBeforeCheckpoint();
        InGameGUI.Instance.SetCheckpointCounterActive(true);
        yield return new WaitForSeconds(2.7f);
        InGameGUI.Instance.SetCheckpointCounterActive(false);

        if (Music.Instance != null)
        {
            Music.Instance.StartCoroutine("VolumeUp");
        }

        InGameGUI.Instance.SetIndicatorsActive(true);
        InGameGUI.Instance.UpdateHeartText(lifes);
        PlayerAbilities.Instance.move = true;
        NewController.Instance.enabled = true;
        Enemy.Instance.moveRight = true;
        Enemy.Instance.enemyCanKill = true;
        PauseGame.Instance.pauseAllowed = true;
        StunningFartsWarning.EnableWarning = false;
    }

    /// <summary>
    /// During the 1.5 s intro the camera stays still and the enemy moves 1 faster than the player
    /// (playerSpeedX 10 gives enemy speed 11). It then switches to the default enemy speed. In the
    /// tutorial, input is not enabled here and the enemy runs 3 slower than the player (10 gives
    /// 7).
    /// </summary>
    IEnumerator StartFromBeginning()
    {
        Enemy.Instance.actualMoveSpeed = PlayerAbilities.Instance.playerSpeedX+1;
        CameraFollow.Instance.follow = false;
        yield return new WaitForSeconds(0.5f);
        InGameGUI.Instance.SetOnStartRunActive(true);
        yield return new WaitForSeconds(1);

        if (Music.Instance != null)
        {
            Music.Instance.StartCoroutine("VolumeUp");
        }

        Enemy.Instance.actualMoveSpeed = Enemy.Instance.defaultEnemySpeed;
        Enemy.Instance.enemyCanKill = true;
        CameraFollow.Instance.follow = true;
        InGameGUI.Instance.SetIndicatorsActive(true);

        if (!tutorial)
        {
            NewController.Instance.enabled = true;
            InGameGUI.Instance.UpdateHeartText(lifes);
        }
        else
        {
            Enemy.Instance.actualMoveSpeed = PlayerAbilities.Instance.playerSpeedX - 3;
        }
        PauseGame.Instance.pauseAllowed = true;
        StunningFartsWarning.EnableWarning = false;
    }

    private void FindCheckpoints()
    {
        checkpoint1 = GameObject.FindGameObjectWithTag("Checkpoint").GetComponent<Checkpoint>();
        checkpoint2 = GameObject.FindGameObjectWithTag("Checkpoint 2").GetComponent<Checkpoint>();
        checkpoint3 = GameObject.FindGameObjectWithTag("Checkpoint 3").GetComponent<Checkpoint>();
    }

    /// <summary>
    /// The cap is half the found matches with integer division: 7 matches give a cap of 3. Because
    /// the test is &lt;=, up to cap + 1 replaceable matches stay active. Matches that are not
    /// replaceable are never touched. Every Match object needs a ReplaceMatch component.
    /// </summary>
    private void MatchesPlacement()
    {
        matches = GameObject.FindGameObjectsWithTag("Match");

        int matchesMaxAmountInLevel = matches.Length /2;
        int matchesSpawned = 0;

        //zmniejszenie szansy na wegenerowanie zapalek dla pojedynczej zapalki
        spawnMatchChance = spawnMatchChanceDefault;
        // With the default of 20, more than 10 stored matches lowers the chance to 10.
        if (Saver.Instance.matches >10)
        {
            spawnMatchChance = spawnMatchChanceDefault / 2;
        }

        foreach (GameObject match in matches)
        {
            bool replecable = match.GetComponent<ReplaceMatch>().replecable;
            if (matchesSpawned<=matchesMaxAmountInLevel)
            {
                if (replecable)
                {
                    int spawn = Random.Range(0, 100);
                    if (spawn< spawnMatchChance)
                    {
                        
                        matchesSpawned++;
                    }
                    else
                    {
                        match.SetActive(false);
                    }
                }
            }
            else if (replecable)
            {
                // Once the cap is passed, the remaining replaceable matches are hidden.
                match.SetActive(false);
            }
        }
        Debug.Log("maksymalna ilosc zapalek: " + matchesMaxAmountInLevel + " ,a wylosowalo: " + matchesSpawned);
    }

    /// <summary>
    /// Deactivates BoxBonus objects lying left of the chosen checkpoint's x. If the checkpoint
    /// number is outside 1–3, the cutoff stays 0.
    /// </summary>
    private void HideGeenBeansBeforeCheckpoint()
    {
        float checkpointX = 0;
        switch (startFromCheckpoint)
        {
            case 1:
                checkpointX = checkpoint1.transform.position.x;
                break;
            case 2:
                checkpointX = checkpoint2.transform.position.x;
                break;
            case 3:
                checkpointX = checkpoint3.transform.position.x;
                break;
        }

        GameObject[] greenBeansInlevel = GameObject.FindGameObjectsWithTag("BoxBonus");

        foreach (GameObject greenBean in greenBeansInlevel)
        {
            if (greenBean.transform.position.x < checkpointX)
            {
                greenBean.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Places the player at the checkpoint's spawnPoint. A value outside 1–3 leaves the player
    /// where the scene spawned it.
    /// </summary>
    private void MovePlayerToCheckpoint()
    {
        switch (startFromCheckpoint)
        {
            case 1:
                PlayerAbilities.Instance.transform.position = checkpoint1.spawnPoint.transform.position;
                break;
            case 2:
                PlayerAbilities.Instance.transform.position = checkpoint2.spawnPoint.transform.position;
                break;
            case 3:
                PlayerAbilities.Instance.transform.position = checkpoint3.spawnPoint.transform.position;
                break;
        }
    }

    /// <summary>
    /// Keeps lives, checkpoint and beans only for a hard run with lives left and a checkpoint
    /// reached: for example, starting at checkpoint 2 with 3 lives, a loss leaves 2 and the reload
    /// resumes there. Otherwise it does a full reset.
    /// </summary>
    public void PlayLevelAgain()   //throug InGameGUI
    {
        firstTry = false;
        if (difficulty == Difficulty.hard && lifes >0 && startFromCheckpoint>0)
        {
            print("ponowne wlaczenie poziomu bez resetu");
            SceneManager.LoadScene(levelToLoad);
        }
        else
        {
            LoadSceneFromBeggining();
        }
    }

    /// <summary>
    /// Unlike LoadSceneFromMenu, this does not reset the analytics counters, so deaths keep adding
    /// up across retries.
    /// </summary>
    public void LoadSceneFromBeggining()
    {
        firstTry = false;
        ResetLevelStats();
        if (tutorial == false)
        {
            SceneManager.LoadScene(levelToLoad);
        }
        else
        {
            SceneManager.LoadScene("Tutorial");
        }
    }

    /// <summary>
    /// Clears the tutorial flag and restores timeScale before loading, so the menu is not left
    /// paused.
    /// </summary>
    public void BackToMainMenu()   //throug InGameGUI
    {
        var analyticsParameter = new Dictionary<string, object>
        {
            {"deaths",analyticsDeathsInLevel },
        };

        AnalyticsEvent.LevelQuit(levelToLoad.ToString(), analyticsParameter);
        tutorial = false;
        Time.timeScale = 1;
        Music.Instance.PlayMusic("MainMenu");
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// On hard, only a run that started from a checkpoint costs a life and banks the running bean
    /// count; a run from the beginning loses nothing. On harder, the running count is copied over
    /// the banked one. In record mode the method only moves the enemy closer.
    /// </summary>
    public void Loose()
    {
        if (!test || test && !recordMode)
        {
            Cursor.visible = true;

            if (difficulty == Difficulty.hard)              //wersja hard
            {
                if (startFromCheckpoint != 0)               //tylko po rozpoczeciu z checkpointa
                {
                    lifes--;
                    greenBeansCollectedToCheckpoint = allGreenBeansCollected;
                }
            }
            else                                            //wersja expert
            {
                allGreenBeansCollected = greenBeansCollectedToCheckpoint;
            }

            analyticsDeathsInLevel++;

            var analyticsParameter = new Dictionary<string, object>
        {
            {"level progression",analyticsCheckpoint },
        };
            // Custom event name built from the level, for example "level_4_fails".
            AnalyticsEvent.Custom("level_" + levelToLoad.ToString() + "_fails", analyticsParameter);
            AnalyticsEvent.LevelFail(levelToLoad.ToString(), analyticsParameter);

            InGameGUI.Instance.IndicatorsAnimation(false);
            InGameGUI.Instance.TurnOnLooseMonsters();
            InputHandler.Instance.loose = true;
            LooseMonsters.Instance.SetLooseMonsters();
        }
        else
        {
            if (recordMode)
            {
                Enemy.Instance.MoveCloserToCameraView();
            }  
        }
    }

    public void Win()
    {
        // Banks the running count, stops pausing and camera follow, disables enemy kills, and then
        // picks the next scene.
        allGreenBeansCollected = greenBeansCollectedToCheckpoint;

        PauseGame.Instance.pauseAllowed = false;
        CameraFollow.Instance.player = null;

        PlayerAbilities.Instance.anim.SetTrigger("bonus");
        Enemy.Instance.OnWin();
        Enemy.Instance.enemyCanKill = false;
        
        
        if (SceneManager.GetActiveScene().name == "Tutorial")
        {
            // highscore 1 on levels[0] is what Awake's new-game test reads, so the tutorial is not
            // forced again.
            Saver.Instance.levels[0].highscore = 1;
            Saver.Instance.SaveLevels();

            tutorial = false;
            
            if (levelToLoad != 0)
            {
                Saver.Instance.matches = 3;
                Saver.Instance.SaveBoosters();
                print("reset");
                ResetLevelStats();
                // Loads by name, so the scene named after levelToLoad's number must exist; the
                // player gets 3 matches first.
                StartCoroutine(WaitAndLoadLevel(3, levelToLoad.ToString()));
            }
            else
            {
                print("reset");
                ResetLevelStats();
                levelToLoad = 1;
                startFromLevelSelection = true;
                StartCoroutine(WaitAndLoadLevel(2, "MainMenu"));
            }
        }
        else if (SceneManager.GetActiveScene().name == "10" && PlayerPrefs.GetInt("Win") !=1)
        {
            StartCoroutine(WaitAndLoadLevel(3, "EndGame"));
            PlayerPrefs.SetInt("Win", 1);
        }
        else
        {
            LoadWinScene(3);
        }
    }

    /// <summary>
    /// Starts the delayed load first and then reports; the coroutine keeps running while the stats
    /// are sent. The percentage is a fraction: 15 of 20 gives 0.75, and 0 of 0 gives NaN as float
    /// division. The analytics counters reset afterwards.
    /// </summary>
    public void LoadWinScene(float waitTime)
    {
        StartCoroutine(WaitAndLoadLevel(waitTime, "Win"));

        if (SteamAchivements.Instance)
        {
            SteamAchivements.Instance.numberOfGreenBeansCollected = allGreenBeansCollected;
            SteamAchivements.Instance.endOfRun = true;
            SteamAchivements.Instance.CheckIfAchievementComplete();
        }

        var analyticsParameter = new Dictionary<string, object>
        {
            {"green beans collected",allGreenBeansCollected },
            {"green beans collected percent",(float)allGreenBeansCollected/(float)allGreenBeansInLevel },
            {"matches used",analyticsMatchesUsedInLevel },
            {"deaths",analyticsDeathsInLevel },
        };
        AnalyticsEvent.LevelComplete(levelToLoad.ToString(), analyticsParameter);            //zalicz analityke


        AnalyticsEvent.Custom("level_" + levelToLoad.ToString() + "_win", analyticsParameter);

        ResetAnalyticsStats();
    }

    /// <summary>
    /// The parameter hides the levelToLoad field and is used as a scene name; the wait uses scaled
    /// time.
    /// </summary>
    IEnumerator WaitAndLoadLevel(float timeToWait, string levelToLoad)
    {
        yield return new WaitForSeconds(timeToWait);
        SceneManager.LoadScene(levelToLoad);
    }

    public void AddGreenBean()
    {
        greenBeansCollectedToCheckpoint++;
        InGameGUI.Instance.UpdateGreenBeanText(greenBeansCollectedToCheckpoint);
    }
    /// <summary>
    /// With chanceFor2Lifes, lives rise by 2, capped at maxLifes (max 5 and 4 lives gives 5).
    /// Otherwise they rise by 1 with no cap here.
    /// </summary>
    public void AddHeart()
    {
        if (Saver.Instance.chanceFor2Lifes)   //szansa na dodanie dwóch żyć
        {
            if (lifes+2 <= Saver.Instance.maxLifes)      //maksymalna ilość żyć w grze
            {
                lifes+=2;
            }
            else
            {
                lifes = Saver.Instance.maxLifes;
            }
        }
        else
        {
            lifes++;
        }

        InGameGUI.Instance.UpdateHeartText(lifes);

        Debug.Log("dodanie serduszka: jest ich teraz: " + lifes);
    }
    /// <summary>
    /// The Steam stat is counted only if that singleton exists; the power is always added through
    /// BoostersController.
    /// </summary>
    public void AddMatch()
    {
        if (SteamAchivements.Instance)
        {
            SteamAchivements.Instance.AddSteamStat(SteamAchivements.StatId.LEVEL_TOTAL_MATCHES_GATHERED, 1);
        }
        BoostersController.Instance.AddPower();
    }

    public void SaveGreenBeansOnCheckpoint()
    {
        allGreenBeansCollected = greenBeansCollectedToCheckpoint;
        print("allGreenBeansCollected: " + allGreenBeansCollected);
    }

    /// <summary>
    /// Outside MainMenu and Win, a tutorial only notifies TutController. Otherwise the game pauses
    /// and NewController receives InputHandler's pad.
    /// </summary>
    public void PadAttached()
    {
        if ((currentSceneName != "MainMenu") && (currentSceneName != "Win"))    //jeśli nie jest w menu głównym i nie jest na ekranie wygranej
        {
            if (tutorial)   //jest w tutorialu
            {
                TutController.Instance.InputWasChanged();
            }
            else            //nie jest w tutorialu
            {
                PauseGame.Instance.Pause();
                NewController.Instance.SetupPad(InputHandler.Instance.pad);
            }
        }
    }

    /// <summary>
    /// Mirrors PadAttached but hands NewController a null pad.
    /// </summary>
    public void PadDetached()
    {
        if ((currentSceneName != "MainMenu") && (currentSceneName != "Win"))    //jeśli nie jest w menu głównym i nie jest na ekranie wygranej
        {
            if (tutorial)   //jest w tutorialu
            {
                TutController.Instance.InputWasChanged();
            }
            else            //nie jest w tutorialu
            {
                PauseGame.Instance.Pause();
                NewController.Instance.SetupPad(null);
            }
        }
    }
}
