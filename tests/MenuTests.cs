/*
 * Drives the main menu, level map, settings, language and gamepad paths through a test harness,
 * then checks the game's singletons, animator bools, PlayerPrefs and the save. TestGame.Start
 * loads the game, Click fires a button's listeners by hierarchy path, and Engine.Run or
 * Engine.Frame advance time. Camera moves between menu screens end only when a test calls the
 * animation-event methods itself, which Arrive bundles in a fixed order. Levels are entered
 * through GameControler.SetLevelHard or SetLevelHarder with tutorial turned off. PlayerPrefs and
 * the save outlive TestGame.Restart, which several tests use to prove that a choice was stored.
 */
using System.IO;
using System.Linq;
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Screen = WhichScreen.ScreenName;

/// <summary>Main menu, level map, settings, language and gamepad jobs (J2, J3, J16-J19) and the rules they rest on.</summary>
public class MenuTests
{
    /// <summary>
    /// These are expression-bodied properties, so they read the singletons again on every use and
    /// follow the new instances after a Restart or a scene load.
    /// </summary>
    static MainMenuCameraController Cam => MainMenuCameraController.Instance;
    static WhichScreen Which => WhichScreen.Instance;
    static Animator CamAnim => Cam.GetComponent<Animator>();
    /// <summary>
    /// GameObject.Find returns only active objects, and UnityEvent.Invoke runs the listeners
    /// without checking Button.interactable. A missing or inactive path ends in a
    /// NullReferenceException.
    /// </summary>
    static void Click(string path) => GameObject.Find(path).GetComponent<Button>().onClick.Invoke();

    /// <summary>
    /// The virtual Cancel button stays down for exactly one frame, so code that polls it sees one
    /// Back and not a repeat on later frames.
    /// </summary>
    static void Cancel() { Input.PressButton("Cancel"); Engine.Frame(); Input.ReleaseButton("Cancel"); }

    /// <summary>The end of a screen move: the animation's events tell the screen and that the camera stopped.</summary>
    static void Arrive(System.Action screenEvent)
    {
        // The first five frames let the requested animator bool take hold before the screen's
        // event runs.
        Engine.Run(5);
        // This is a method such as ScreenSettings, which makes that screen current in WhichScreen.
        screenEvent();
        Engine.Run(5);
        // This runs last, because Back_IgnoredWhileCameraMoves shows that Cancel is ignored while
        // the camera still counts as moving.
        Cam.CameraIsNotMoving();
    }

    /// <summary>
    /// Main menu to the level map and back, then settings with mouse, pad, audio panel and credits.
    /// The previous screen is checked after each return.
    /// </summary>
    [Fact]
    public void J02_MainMenu()
    {
        TestGame.Start();
        Assert.Equal(Screen.main, Which.currentScreen);

        Click("CanvasOnScreen/MainButtons/NewGameButton");
        Assert.True(CamAnim.GetBool("SinglePlayer"));
        Arrive(Cam.ScreenSinglePlayer);
        Assert.Equal(Screen.singlePlayer, Which.currentScreen);
        Assert.True(LevelController.Instance.levelsInteractable);

        Cancel();                                     // Back on "Cancel" from the level map: the camera glides back first
        Engine.Run(30);
        Assert.True(CamAnim.GetBool("MainMenu"));
        Assert.False(LevelController.Instance.levelsInteractable);
        // The bools are cleared by hand before the arrival events, as the camera's animation would
        // clear them.
        Cam.SetAllBoolsToFalse();
        Arrive(Cam.ScreenMainMenu);
        Assert.Equal((Screen.main, Screen.singlePlayer), (Which.currentScreen, Which.previousScreen));

        // The chained assignment makes FormToggle the settings screen's first selection and keeps
        // the same object, so the DownArrow check compares references.
        var form = GuiNavigationManager.Instance.firstSelectedSettings = GameObject.Find("Settings/FormToggle");
        Click("CanvasOnScreen/MainButtons/SettingsButton");
        Assert.True(CamAnim.GetBool("Settings"));
        Arrive(Cam.ScreenSettings);
        Input.SetAxis("Mouse X", 3f);                 // the mouse opens the credits; back on settings the pad selects its first item
        Engine.Frame();
        Cam.ScreenSettingsCredits();
        Engine.Frame();
        // The axis returns to zero before settings is entered again, which leaves the DownArrow
        // tap as the only input of that step.
        Input.SetAxis("Mouse X", 0f);
        Cam.ScreenSettings();
        TestGame.Tap(KeyCode.DownArrow);
        Assert.Equal(form, GuiNavigationManager.Instance.mainMenuEvents.currentSelectedGameObject);
        var audio = GameObject.Find("Settings/AudioPanel").GetComponent<PanelAnimationController>();
        // PanelDown followed by the screen event opens the audio panel, which sets the animator's
        // "down" bool that BackButton must then clear.
        audio.PanelDown();
        Cam.ScreenSettingsAudio();
        Assert.True(audio.GetComponent<Animator>().GetBool("down"));
        Click("CanvasOnScreen/BackButton");           // closes the panel, back on the settings screen
        Assert.False(audio.GetComponent<Animator>().GetBool("down"));
        Assert.Equal(Screen.settings, Which.currentScreen);
        // The BackButton return did not go through Arrive, so its camera move is ended here by
        // hand.
        Cam.CameraIsNotMoving();

        // Transform.Find is needed because Credits starts inactive and GameObject.Find cannot see
        // it.
        var credits = GameObject.Find("Settings").transform.Find("Credits").GetComponent<Credits>();
        Assert.False(credits.gameObject.activeSelf);
        Click("Settings/CreditsPanel/OpenCreditsButton");
        Assert.True(credits.gameObject.activeSelf);
        Click("Settings/Credits/CloseCreditsButton");
        Assert.False(credits.gameObject.activeSelf);

        Cancel();                                     // settings → main menu
        Assert.True(CamAnim.GetBool("MainMenu"));
        Arrive(Cam.ScreenMainMenu);
        Assert.Equal((Screen.main, Screen.settings), (Which.currentScreen, Which.previousScreen));
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// Settings is reached, but the camera is then flagged as moving. Cancel must neither request
    /// the MainMenu bool nor change the current screen.
    /// </summary>
    [Fact]
    public void Back_IgnoredWhileCameraMoves()
    {
        TestGame.Start();
        Click("CanvasOnScreen/MainButtons/SettingsButton");
        Cam.ScreenSettings();
        Cam.CameraIsMoving();
        Cancel();
        Assert.False(CamAnim.GetBool("MainMenu"));
        Assert.Equal(Screen.settings, Which.currentScreen);
    }

    /// <summary>
    /// Level 1 is open and level 2 is locked at the start. Pad navigation, the difficulty panel and
    /// a full win of level 1 must open and load level 2.
    /// </summary>
    [Fact]
    public void J03_LevelMap()
    {
        TestGame.Start();
        GameControler.Instance.tutorial = false;
        var levels = LevelController.Instance.levels;
        Assert.True(levels[0].unlocked);
        Assert.False(levels[1].unlocked);
        Assert.True(levels[1].levelLock.activeSelf);

        Click("CanvasOnScreen/MainButtons/NewGameButton");
        Arrive(Cam.ScreenSinglePlayer);
        // The pad navigation object and its camera are built here, so the x check tests only that
        // component's following.
        var padNav = Scenes.Obj("PadNavigation", null, typeof(LevelsPadAndKeyboardNavigation)).GetComponent<LevelsPadAndKeyboardNavigation>();
        padNav.cam = Scenes.Obj("PadCamera").transform;
        padNav.FocusOnOtherButtons();                 // the pad on the bottom buttons, then on level 5: the camera follows it
        padNav.SelectLevel(levels[4].gameObject);
        Engine.RunSeconds(3f);
        // A precision of 0 compares both x positions rounded to whole units after three seconds of
        // following.
        Assert.Equal(levels[4].transform.position.x, padNav.cam.position.x, 0);
        levels[0].GetComponent<Button>().onClick.Invoke();
        Assert.Equal(Screen.difficulty, Which.currentScreen);
        Assert.True(LevelController.Instance.anim.GetBool("Up"));
        Assert.False(GameObject.Find("DifficultyPanel/HarderButton").GetComponent<Button>().interactable);   // level 1 not completed

        // The button named EasyButton leads to GameControler.Difficulty.hard, as the check below
        // shows. With tutorial off, scene "1" loads directly.
        Click("DifficultyPanel/EasyButton");
        Engine.RunUntil(() => SceneManager.GetActiveScene().name == "1", 120);
        var gc = GameControler.Instance;
        Assert.Equal(GameControler.Difficulty.hard, gc.difficulty);
        // Level 1 holds three green beans.
        Assert.Equal(3, gc.allGreenBeansInLevel);
        Assert.False(NewController.Instance.enabled);
        Engine.RunSeconds(2f);                        // after the intro the runner takes input
        Assert.True(NewController.Instance.enabled);
        Assert.True(PauseGame.Instance.pauseAllowed);

        // Level 1 won (its finish, the Win screen's count-up, its menu button): level 2 opens and loads.
        PlayerAbilities.Instance.transform.position = new Vector3(68.5f, 0.5f, 0f);
        // x 68.5 puts the runner at level 1's finish, which must load the Win scene within 400
        // frames.
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Win", 400));
        // The win scene's start is triggered by hand, then the count-up must make every button
        // interactable.
        Object.FindObjectOfType<LeftMonsterWinScene>().StartWinController();
        Assert.True(Engine.RunUntil(() => WinController.Instance.buttonsUI.All(b => b.interactable), 900));
        Click("Canvas/MenuButton");
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "MainMenu", 120));
        Assert.True(Engine.RunUntil(() => LevelController.Instance.levelsInteractable, 300));    // back on the level map
        // Level 2 is unlocked only now that level 1 has been won.
        Assert.True(LevelController.Instance.levels[1].unlocked);
        LevelController.Instance.levels[1].GetComponent<Button>().onClick.Invoke();
        Click("DifficultyPanel/EasyButton");
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "2" && NewController.Instance.enabled, 300));
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// A click on locked level 2 followed by 120 frames must leave the map in place: no difficulty
    /// panel ("Up" stays false), the same screen and the same scene.
    /// </summary>
    [Fact]
    public void LockedLevel_ClickTurnedAway()
    {
        TestGame.Start();
        GameControler.Instance.tutorial = false;
        Click("CanvasOnScreen/MainButtons/NewGameButton");
        Arrive(Cam.ScreenSinglePlayer);
        LevelController.Instance.levels[1].GetComponent<Button>().onClick.Invoke();
        Engine.Run(120);
        Assert.Equal(Screen.singlePlayer, Which.currentScreen);
        Assert.False(LevelController.Instance.anim.GetBool("Up"));
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// The three cases are hard, harder, and a new game with the tutorial. With tutorial true, a
    /// request for level 1 loads "Tutorial".
    /// </summary>
    [Theory]
    [InlineData(false, false, "1")]
    [InlineData(true, false, "1")]
    [InlineData(false, true, "Tutorial")]
    public void SetLevel_HardHarderAndNewGame(bool harder, bool tutorial, string scene)
    {
        TestGame.Start();
        var gc = GameControler.Instance;
        gc.tutorial = tutorial;
        if (harder) gc.SetLevelHarder(1); else gc.SetLevelHard(1);
        // One frame is enough for the scene change that is asserted next.
        Engine.Frame();
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal(harder ? GameControler.Difficulty.harder : GameControler.Difficulty.hard, gc.difficulty);
        // harderPlayed is set only when harder was chosen.
        Assert.Equal(harder, Saver.Instance.levels[1].harderPlayed);
        // Whatever the mode, the level to load is 1, lives start at maxLifes and firstTry is true.
        Assert.Equal((1, Saver.Instance.maxLifes, true), (gc.levelToLoad, gc.lifes, gc.firstTry));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void GoldBeanNotification_OnceEveryOpenLevelHasAScore()
    {
        TestGame.Start();
        var nc = NotificationsController.Instance;
        Assert.False(nc.buyGoldBeans.activeSelf);                               // level 1 open and not played yet
        // The score is written to the save and the game restarted, so the menu reads it from disk.
        Saver.Instance.levels[1].highscore = 5;
        Saver.Instance.SaveLevels();
        TestGame.Restart();
        nc = NotificationsController.Instance;
        Assert.True(nc.buyGoldBeans.activeSelf);
        // With no language chosen, the text must equal the english.json entry.
        Assert.Equal(FileValue("english.json", "notification_gold_beans"), nc.buyGoldBeansText.text);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// Rebinds jump, finds the pad tab refused with no pad, picks pad profile 2, saves on Back, and
    /// jumps with the new key in a level.
    /// </summary>
    [Fact]
    public void J16_SettingsControls()
    {
        var cm = OpenControls();
        Assert.True(cm.keyboardPanel.activeSelf);

        cm.jump.GetComponent<Button>().onClick.Invoke();                        // waits for a key
        Assert.Equal("", cm.jump.GetComponentInChildren<Text>().text);
        TestGame.Tap(KeyCode.J);
        Assert.Equal("J", cm.jump.GetComponentInChildren<Text>().text);

        cm.padButton.GetComponentInChildren<Button>().OnPointerClick(null);     // no pad plugged in: the pad tab is off
        Assert.Equal(InputHandler.InputType.keyboard, cm.inputType);
        cm.profile2Button.GetComponent<Button>().onClick.Invoke();
        // Profile 2 maps jump to Action1 and the farty jump to Action4.
        Assert.Equal((InputControlType.Action1, InputControlType.Action4), (ControlManagerPadKeys.Instance.jumpPad, ControlManagerPadKeys.Instance.fartyJumpPad));
        cm.keyboardButton.GetComponentInChildren<Button>().onClick.Invoke();
        Assert.True(cm.keyboardPanel.activeSelf);
        Click("CanvasOnScreen/BackButton");                                     // leaving the controls saves them
        Assert.Equal(Screen.settings, Which.currentScreen);
        // Keys are stored as KeyCode names, which the Key helper in LevelTests parses back.
        Assert.Equal("J", PlayerPrefs.GetString("Jump"));
        Assert.Equal(2, PlayerPrefs.GetInt("padProfileNumber"));

        GameControler.Instance.tutorial = false;                                // the next level jumps on the new key
        GameControler.Instance.SetLevelHard(1);
        Engine.RunSeconds(2f);
        TestGame.Tap(KeyCode.J);
        Assert.True(PlayerAbilities.Instance.jumped);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// Shared setup for the controls tests: settings is reached and the controls panel dropped, the
    /// page is activated, and only then comes the screen event. The singleton is read after all of
    /// that.
    /// </summary>
    static ControlManager OpenControls()
    {
        TestGame.Start();
        Click("CanvasOnScreen/MainButtons/SettingsButton");
        Arrive(Cam.ScreenSettings);
        var controls = GameObject.Find("Settings/ControlsPanel");
        controls.GetComponent<PanelAnimationController>().PanelDown();
        controls.transform.Find("ControlsPage").gameObject.SetActive(true);    // the panel opens: its OnEnable sets the tabs
        Cam.ScreenSettingsControls();
        return ControlManager.Instance;
    }


    /// <summary>
    /// Jump starts on Space. W is already FartyJump's, so it is refused; Escape cancels. With
    /// nothing pending, K changes nothing.
    /// </summary>
    [Fact]
    public void Rebind_KeyAlreadyBoundOrEscapeRefused()
    {
        var cm = OpenControls();
        var text = cm.jump.GetComponentInChildren<Text>();
        // The rebind wait starts directly on the jump entry, not through its button.
        cm.ChangeKey(cm.jump);
        TestGame.Tap(KeyCode.W);                                                    // FartyJump's key
        Assert.Equal((KeyCode.Space, "Space"), (cm.keys["Jump"], text.text));
        cm.ChangeKey(cm.jump);
        TestGame.Tap(KeyCode.Escape);
        Assert.Equal((KeyCode.Space, "Space"), (cm.keys["Jump"], text.text));
        TestGame.Tap(KeyCode.K);                                                    // no rebind pending: ignored
        Assert.Equal(KeyCode.Space, cm.keys["Jump"]);
    }

    [Fact]
    public void J17_SettingsSoundAndVideo()
    {
        UnityEngine.Screen.SetResolution(1920, 1080, true);                    // the monitor's mode
        TestGame.Start();
        Click("CanvasOnScreen/MainButtons/SettingsButton");
        Arrive(Cam.ScreenSettings);
        GameObject.Find("Settings/AudioPanel").GetComponent<PanelAnimationController>().PanelDown();
        Cam.ScreenSettingsAudio();
        GameObject.Find("Settings/MusicSlider").GetComponent<Slider>().value = 0.25f;
        // The slider drives AudioListener.volume at once.
        Assert.Equal(0.25f, AudioListener.volume);
        Cancel();                                                               // leaving the audio panel (the pad's Back too) saves the volume
        Assert.Equal(Screen.settings, Which.currentScreen);
        // The volume is reset before the restart, so 0.25 afterwards can only come from the saved
        // value.
        AudioListener.volume = 1f;
        TestGame.Restart();
        Assert.Equal(0.25f, AudioListener.volume);
        Assert.Equal(0.25f, GameObject.Find("Settings/MusicSlider").GetComponent<Slider>().value);

        var rm = Object.FindObjectOfType<ResolutionManager>();
        Assert.Equal("1920 x 1080", rm.resolutionText.text);
        Click("Settings/NextResolutionButton");                                // already the last mode: kept
        Assert.Equal(1920, UnityEngine.Screen.width);
        Click("Settings/PreviousResolutionButton");
        // One step back from 1920 x 1080 is 1600 x 900.
        Assert.Equal((1600, 900, "1600 x 900"), (UnityEngine.Screen.width, UnityEngine.Screen.height, rm.resolutionText.text));
        var full = GameObject.Find("Settings/FullScreenToggle").GetComponent<Toggle>();
        // Toggle only raises onValueChanged on a real change, so on-then-off makes sure a false
        // value reaches the listener whatever the start state.
        full.isOn = true;
        full.isOn = false;
        Assert.False(UnityEngine.Screen.fullScreen);
        GameObject.Find("Settings/FormToggle").GetComponent<Toggle>().isOn = true;
        // The form setting is stored as int 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Form"));
        Assert.Empty(Engine.Exceptions);
        // Restores the mode that the first line set, for the tests that follow.
        UnityEngine.Screen.SetResolution(1920, 1080, true);
    }

    /// <summary>
    /// Reads a streamingAssets file shaped as {"items":[{"key","value"}]}. A missing key makes
    /// First throw, which fails the test instead of returning null.
    /// </summary>
    static string FileValue(string file, string key) =>
        System.Text.Json.JsonDocument.Parse(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, file))).RootElement
            .GetProperty("items").EnumerateArray().First(i => i.GetProperty("key").GetString() == key).GetProperty("value").GetString();

    [Fact]
    public void J18_Language()
    {
        // The finally clears the variable, so Steam's language affects only this start.
        System.Environment.SetEnvironmentVariable("STEAM_UI_LANGUAGE", "schinese");
        try { TestGame.Start(); }
        finally { System.Environment.SetEnvironmentVariable("STEAM_UI_LANGUAGE", null); }
        var lm = LocalizationManager.instance;
        var info = GameObject.Find("Settings/LanguageInformation").GetComponent<Text>();
        Assert.Equal(LocalizationManager.Language.chinese, lm.language);           // no choice saved: Steam's language
        Assert.Equal(FileValue("chinese.json", "language_information"), info.text);
        Assert.True(lm.toggleChinese.isOn);

        lm.toggleFrench.OnPointerClick(null);                                      // the player picks French
        Assert.Equal(FileValue("french.json", "language_information"), info.text);
        Assert.False(lm.toggleChinese.isOn);
        TestGame.Restart();                                                         // the saved choice wins over Steam's
        Assert.Equal(LocalizationManager.Language.french, LocalizationManager.instance.language);
        Assert.Equal(FileValue("french.json", "text_run"), LocalizationManager.instance.GetLocalizedValue("text_run"));
        Assert.True(LocalizationManager.instance.toggleFrench.isOn);

        GameControler.Instance.tutorial = false;
        GameControler.Instance.SetLevelHard(1);                                    // the level's run text
        Assert.True(Engine.RunUntil(() => NewController.Instance && NewController.Instance.enabled, 300));
        // The level's StartRun counter shows the French run text.
        Assert.Equal(FileValue("french.json", "text_run"), GameObject.Find("Canvas/Counters/StartRun").GetComponent<Text>().text);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// Italian and Japanese have no file of their own and must give the english.json values.
    /// </summary>
    [Theory]
    [InlineData("english", "english.json")]
    [InlineData("polish", "polish.json")]
    [InlineData("german", "german.json")]
    [InlineData("french", "french.json")]
    [InlineData("spanish", "spanish.json")]
    [InlineData("chinese", "chinese.json")]
    [InlineData("russian", "russian.json")]
    [InlineData("portuguese", "portuguese.json")]
    [InlineData("italian", "english.json")]                                         // no file of its own: English
    [InlineData("japanese", "english.json")]
    public void SetLanguage_LoadsItsFile(string language, string file)
    {
        TestGame.Start();
        var lm = LocalizationManager.instance;
        // This first switches to another language, Polish unless Polish is the target, then
        // English, so the second call is a real change.
        lm.SetLanguage(language == "polish" ? "english" : "polish");
        lm.SetLanguage(language);
        // The choice is saved under "language" as the string given.
        Assert.Equal(language, PlayerPrefs.GetString("language"));
        foreach (var key in new[] { "text_run", "perk_dash_title", "notification_fart", "language_information" })
            Assert.Equal(FileValue(file, key), lm.GetLocalizedValue(key));
    }

    /// <summary>
    /// For an unknown key, GetLocalizedValue returns null and the text component keeps its old text
    /// and disables itself.
    /// </summary>
    [Fact]
    public void LocalizedText_MissingKeyKeepsOldText()
    {
        TestGame.Start();
        var info = LocalizationManager.instance.languagePanelInformation;
        info.key = "no_such_key";
        info.GetComponent<Text>().text = "Old";
        LocalizationManager.instance.SetLanguage("german");
        Assert.Equal("Old", info.GetComponent<Text>().text);
        Assert.False(info.enabled);
        Assert.Null(LocalizationManager.instance.GetLocalizedValue("no_such_key"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J19_Gamepad()
    {
        TestGame.Start();
        var ih = InputHandler.Instance;
        // Which device is in use shows through this banner's animator triggers.
        var banner = Object.FindObjectOfType<InputNotification>().GetComponent<Animator>();
        var pad = new InputDevice("Xbox One Controller");
        InputManager.AttachDevice(pad);
        Engine.Frame();
        // The name "Xbox One Controller" is classed as an xbox pad.
        Assert.Equal((InputHandler.InputType.pad, InputHandler.PadType.xbox), (ih.inputType, ih.padType));
        Assert.Equal(InputHandler.InputType.pad, ControlManager.Instance.inputType);
        Assert.Contains("DownPad", banner.TriggersSet);
        InputManager.DetachDevice(pad);
        Engine.Frame();
        Assert.Equal(InputHandler.InputType.keyboard, ih.inputType);
        Assert.Equal(InputHandler.InputType.keyboard, ControlManager.Instance.inputType);
        Assert.Contains("DownKeyboard", banner.TriggersSet);

        GameControler.Instance.tutorial = false;                                    // in a level the game pauses and the runner takes the pad
        GameControler.Instance.SetLevelHard(1);
        Engine.RunSeconds(2f);
        InputManager.AttachDevice(pad);
        Engine.Frame();
        Assert.Equal(InputHandler.InputType.pad, InputHandler.Instance.inputType);
        Assert.Single(InputNotification.Instance.GetComponent<Animator>().TriggersSet, "DownPad");    // the menu's handler is gone
        Assert.True(PauseGame.Instance.gamePaused);
        Assert.Equal(0f, Time.timeScale);
        PauseGame.Instance.ResumeGame();
        // The pad's button stays held across two frames after the resume.
        pad.Press(InputControlType.Action1);
        Engine.Run(2);
        Assert.True(PlayerAbilities.Instance.jumped);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// Pulling the pad out during a level switches input to keyboard, pauses the game and tells the
    /// runner the pad is gone.
    /// </summary>
    [Fact]
    public void PadDetach_InLevelPausesAndDropsThePad()
    {
        TestGame.Start();
        var pad = new InputDevice("Wireless Controller");
        InputManager.AttachDevice(pad);
        GameControler.Instance.tutorial = false;
        GameControler.Instance.SetLevelHard(1);
        Engine.RunSeconds(2f);
        Assert.True(NewController.Instance.padIsConnected);
        Assert.False(PauseGame.Instance.gamePaused);
        InputManager.DetachDevice(pad);
        Engine.Frame();
        Assert.Equal(InputHandler.InputType.keyboard, InputHandler.Instance.inputType);
        Assert.True(PauseGame.Instance.gamePaused);
        Assert.False(NewController.Instance.padIsConnected);
        Assert.Empty(Engine.Exceptions);
    }
}
