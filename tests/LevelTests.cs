using System;
using System.Linq;
using InControl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using SceneManager = UnityEngine.SceneManagement.SceneManager;

/// <summary>J4 to J7, J9, J11 and J12 on level "1" and the tutorial, and the rules they rest on.</summary>
public class LevelTests
{
    static int placedMatches;

    /// <summary>Level "1" chosen as the difficulty panel does, run to the end of the intro. Given <paramref name="matches"/>,
    /// the save holds that many and the level's match pickups are taken away.</summary>
    static PlayerAbilities Level(bool harder = false, int? matches = null, Action before = null)
    {
        TestGame.Start();
        before?.Invoke();
        GameControler.Instance.tutorial = false;
        if (matches.HasValue) Saver.Instance.matches = matches.Value;
        if (harder) GameControler.Instance.SetLevelHarder(1); else GameControler.Instance.SetLevelHard(1);
        Engine.Frame();
        placedMatches = GameObject.FindGameObjectsWithTag("Match").Length;
        if (matches.HasValue) foreach (var m in GameObject.FindGameObjectsWithTag("Match")) m.SetActive(false);
        Assert.True(Engine.RunUntil(() => NewController.Instance && NewController.Instance.enabled, 300));
        return PlayerAbilities.Instance;
    }

    static KeyCode Key(string action) => (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(action));
    static void Hold(KeyCode key, int frames) { Input.Press(key); Engine.Run(frames); Input.Release(key); }
    static void PadTap(InputDevice pad, InputControlType b) { pad.Press(b); Engine.Frame(); pad.Release(b); }
    static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;
    static void Behind(float dx) { var e = Enemy.Instance.transform; e.position = new Vector3(PlayerAbilities.Instance.transform.position.x - dx, e.position.y); }
    static int Hearts() => Object.FindObjectsOfType<Transform>().Count(t => t.name == "Heart(Clone)");

    /// <summary>The monster's mouth (a Death trigger) reaches the runner; the lose screen comes and its buttons wake.</summary>
    static void Catch()
    {
        Behind(1f);
        Assert.True(Engine.RunUntil(() => LooseMonsters.Instance, 200));
        LooseMonsters.Instance.ButtonsInteractable();                     // the lose screen's animation event
    }

    /// <summary>A zone as a level would hold it, <paramref name="dx"/> ahead of the runner (a trigger spanning the height).</summary>
    static GameObject Zone(float dx, params Type[] types)
    {
        GameObject g = null;
        Engine.Build(() =>
        {
            g = Scenes.Obj("Zone", null, types);
            g.transform.position = PlayerAbilities.Instance.transform.position + new Vector3(dx, 0f);
            if (g.GetComponent<Collider2D>() == null) g.AddComponent<BoxCollider2D>().size = new Vector2(1f, 1000f);
            g.GetComponent<Collider2D>().isTrigger = true;
        });
        return g;
    }

    /// <summary>Puts the runner back on the ground, running (the stand-in has no gravity to end a jump).</summary>
    static void Land(PlayerAbilities p)
    {
        (p.transform.position, p.rigidbody2d.velocity) = (new Vector3(p.transform.position.x, 0.5f), new Vector2(12f, 0f));
        Engine.Run(2);
    }

    [Fact]
    public void J04_RunAndMove()
    {
        var pad = new InputDevice("Xbox Controller");
        var p = Level(before: () => InputManager.AttachDevice(pad));      // NewController takes the pad at the level start
        float x = p.transform.position.x;
        Engine.RunSeconds(0.5f);
        Assert.True(p.grounded);
        Assert.InRange(p.transform.position.x - x, 5f, 7f);               // 12 units/s
        Assert.InRange(Camera.main.transform.position.x - p.transform.position.x, 0f, 6f);    // the camera follows, looking ahead

        TestGame.Tap(Key("Jump"));
        Assert.True(p.jumped && p.doubleJump);
        Assert.Equal(p.jumpHeight, p.rigidbody2d.velocity.y);
        Engine.Run(10);                                                   // off the ground
        PadTap(pad, InputControlType.Action1);                            // the pad's jump button
        Assert.False(p.doubleJump);                                       // the double jump is spent
        Assert.Equal(p.jumpHeight, p.rigidbody2d.velocity.y);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J04_ZonesAndWallClimb()
    {
        var p = Level();
        Zone(1f, typeof(SpeedUp)).GetComponent<SpeedUp>().howFast = 20f;
        float enemySpeed = 20f - p.playerSpeedX + Enemy.Instance.defaultEnemySpeed;
        Engine.RunSeconds(0.5f);
        Assert.Equal((20f, enemySpeed), (p.playerSpeedX, Enemy.Instance.defaultEnemySpeed));
        Assert.InRange(p.rigidbody2d.velocity.x, 19f, 21f);

        // A wall of ground ahead: WallCheckTrigger and the rays find it; holding jump kicks the runner back and up it.
        Engine.Build(() => { var w = Scenes.Obj("Wall"); (w.tag, w.layer) = ("Ground", 8); w.AddComponent<BoxCollider2D>().size = new Vector2(1f, 20f);
                             w.transform.position = p.transform.position + new Vector3(4f, 0f); });
        Assert.True(Engine.RunUntil(() => p.wall && p.GetComponentInChildren<WallCheckTrigger>().wall, 60));
        Hold(Key("Jump"), 1);
        Assert.True(p.climbing && p.rigidbody2d.velocity.x < 0f && p.rigidbody2d.velocity.y > 0f);
        Engine.Run(3);
        Assert.False(p.climbing);
        Object.Destroy(GameObject.Find("Wall"));
        Land(p);

        var blister = Zone(1f, typeof(Animator), typeof(Blister)).GetComponent<Blister>();
        Assert.True(Engine.RunUntil(() => !NewController.Instance.enabled, 30));
        Assert.Equal(new Vector2(blister.howFar, blister.howHigh), p.rigidbody2d.velocity);
        Engine.RunSeconds(0.2f);
        Assert.True(NewController.Instance.enabled);
        Land(p);

        Zone(1f, typeof(Fly));
        Assert.True(Engine.RunUntil(() => p.flying, 30));
        Assert.True(p.transform.Find("Ghost").gameObject.activeSelf && !BoostersController.Instance.boostersActive);
        float y = p.transform.position.y;
        Engine.RunSeconds(0.3f);
        Assert.True(p.transform.position.y <= y);                         // no rising without the key
        Hold(Key("Jump"), 3);
        Assert.True(p.rigidbody2d.velocity.y > 0f);                       // the ghost rises while jump is held
        Zone(2f, typeof(Fly)).GetComponent<Fly>().ghostOrNotGhost = false;
        Assert.True(Engine.RunUntil(() => !p.flying, 30));
        Assert.True(BoostersController.Instance.boostersActive);
        Land(p);

        Camera.main.gameObject.AddComponent<UnityStandardAssets.ImageEffects.Bloom>();
        var water = Zone(2f, typeof(PolygonCollider2D), typeof(AudioSource), typeof(AudioSource), typeof(WaterSound), typeof(Swim));
        water.GetComponent<PolygonCollider2D>().points = new[] { new Vector2(0f, -5f), new Vector2(6f, -5f), new Vector2(6f, 5f), new Vector2(0f, 5f) };
        Assert.True(Engine.RunUntil(() => p.swimming, 30));
        Assert.Equal(p.swimGravity, p.rigidbody2d.gravityScale);
        Engine.RunSeconds(0.3f);
        Hold(Key("Jump"), 1);
        Assert.True(p.rigidbody2d.velocity.y > 0f);                       // swims up
        Assert.True(Engine.RunUntil(() => !p.swimming, 60));             // out of the water on the far side
        Assert.Equal(p.normalGravity, p.rigidbody2d.gravityScale);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J05_Boosters()
    {
        var p = Level(matches: 2, before: () => (Saver.Instance.waitTimeAfterBooster, Saver.Instance.enemySlowTime) = (1f, 2f));    // as perks set them
        var enemy = Enemy.Instance;
        var warning = GameObject.Find("Canvas/StunningFartsWarning").GetComponent<Animator>();
        foreach (var dx in new[] { 15f, 5f })                             // the warning shows once the monster comes close
        {
            Behind(dx);
            Engine.Frame();
            Assert.Equal(dx < 7f, warning.GetBool("StunningFartsWarning"));
        }
        TestGame.Tap(Key("SlowEnemy"));                                            // the stunning fart stops it for enemySlowTime
        Assert.True(enemy.stunned);
        Engine.RunSeconds(Saver.Instance.enemySlowTime - 0.2f);
        Assert.True(enemy.stunned);
        Assert.InRange(enemy.actualMoveSpeed, -0.5f, 0f);
        Engine.RunSeconds(0.4f);
        Assert.False(enemy.stunned);
        Behind(5f);
        TestGame.Tap(Key("SlowEnemy"));                                            // one stunning fart per level (slowEnemyAmount 1)
        Assert.False(enemy.stunned);
        Behind(4f);
        Engine.Frame();                                                   // the open mouth eases the speed
        enemy.StartCoroutine(enemy.SlowEnemy());                          // SlowEnemy stops that and halves the speed each frame
        Engine.Run(9);
        Assert.True(enemy.actualMoveSpeed < 0.03f);

        TestGame.Tap(Key("FartyJump"));                                            // each power jump or dash costs a match, shown and saved
        Assert.Equal(Saver.Instance.fartJumpVelocity, p.rigidbody2d.velocity.y);
        Assert.Equal(1, Saver.Instance.matches);
        Assert.Equal("1", Text("Canvas/Indicators/Matches/Text"));
        Engine.RunSeconds(Saver.Instance.waitTimeAfterBooster + 0.1f);
        Land(p);
        TestGame.Tap(Key("FartyDash"));
        Assert.True(p.rigidbody2d.velocity.x >= Saver.Instance.fartDashX);
        Assert.Equal(0, Saver.Instance.matches);
        Assert.True(enemy.enemyCanKill, "still running");
        Assert.Empty(Engine.Exceptions);
        TestGame.Restart();
        Assert.Equal(0, Saver.Instance.matches);
    }

    [Fact]
    public void J05_BoostersRefused()
    {
        var p = Level(matches: 2, before: () => Saver.Instance.waitTimeAfterBooster = 0.5f);    // as the cooldown perk sets it
        TestGame.Tap(Key("FartyJump"));
        TestGame.Tap(Key("FartyDash"));                                            // during the cooldown
        Assert.Equal(1, Saver.Instance.matches);
        Engine.RunSeconds(Saver.Instance.waitTimeAfterBooster + 0.1f);
        TestGame.Tap(Key("FartyDash"));
        Assert.Equal(0, Saver.Instance.matches);
        Engine.RunSeconds(Saver.Instance.waitTimeAfterBooster + 0.1f);
        Land(p);
        TestGame.Tap(Key("FartyJump"));                                            // no matches left: only the empty cloud
        Assert.Equal((0, 0f), (Saver.Instance.matches, p.rigidbody2d.velocity.y));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J06_Pickups()
    {
        Level();
        var gc = GameControler.Instance;
        Assert.Equal((3, 3), (gc.allGreenBeansInLevel, gc.greenBeansCollectedToCheckpoint));    // the beans before x 13, passed in the intro
        Assert.Equal("3", Text("Canvas/Indicators/GreenBeans/Text"));
        Assert.Equal(placedMatches, Saver.Instance.matches);             // every match the level placed
        Assert.Equal(placedMatches.ToString(), Text("Canvas/Indicators/Matches/Text"));
        InGameGUI.Instance.UpdateMatchesText(7);                         // the HUD front writes the same counter
        Assert.Equal("7", Text("Canvas/Indicators/Matches/Text"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void HarderMode_HidesBeansHeartsAndCheckpoints()
    {
        Level(harder: true);
        Engine.RunSeconds(3f);                                            // past the three checkpoints' places
        Assert.Empty(GameObject.FindGameObjectsWithTag("BoxBonus"));
        Assert.Null(GameObject.Find("Canvas/Indicators/GreenBeans") ?? GameObject.Find("Canvas/Indicators/Lifes") ?? GameObject.FindGameObjectWithTag("Checkpoint"));
        Assert.Equal((0, 0), (GameControler.Instance.greenBeansCollectedToCheckpoint, GameControler.Instance.startFromCheckpoint));
        Assert.True(Saver.Instance.levels[1].harderPlayed);
        Catch();                                                          // the lose screen shows beans, not hearts
        Assert.False(LooseMonsters.Instance.heartSign.activeSelf);
        Assert.Equal("0", LooseMonsters.Instance.greenBeanText.text);
        Assert.Equal(3, GameControler.Instance.lifes);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J07_DeathAndRetry()
    {
        var p = Level();
        Catch();
        Assert.True(p.dead && InputHandler.Instance.loose);
        Assert.Equal(3, GameControler.Instance.lifes);                   // hard, from the start: no life taken
        Assert.True(LooseMonsters.Instance.heart3.activeSelf);
        p.Kill(false);                                                    // already dead: one lose screen
        Engine.RunSeconds(2f);
        Assert.Single(Object.FindObjectsOfType<LooseMonsters>());

        LooseMonsters.Instance.buttons[1].onClick.Invoke();               // StartFromBeggining, after the fade
        Engine.RunSeconds(1f);
        Assert.Equal("1", SceneManager.GetActiveScene().name);
        Assert.NotSame(p, PlayerAbilities.Instance);
        Assert.False(GameControler.Instance.firstTry);
        Assert.True(Engine.RunUntil(() => NewController.Instance && NewController.Instance.enabled, 300));

        Catch();
        LooseMonsters.Instance.buttons[2].onClick.Invoke();               // BackToMenuButton
        Engine.RunSeconds(1f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);

        GameControler.Instance.SetLevelHarder(1);
        Assert.True(Engine.RunUntil(() => NewController.Instance && NewController.Instance.enabled, 300));
        Catch();
        LooseMonsters.Instance.AddGreenBeans();                           // harder: the lose screen's event shows the saved beans
        Assert.Equal(Saver.Instance.greenBeans.ToString(), GameObject.Find("Canvas").transform.Find("Points/GreenBeans/Text").GetComponent<Text>().text);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J09_CheckpointsAndLives()
    {
        Level();
        var gc = GameControler.Instance;
        Assert.True(Engine.RunUntil(() => gc.startFromCheckpoint == 1, 120));
        Assert.Equal((3, 3), (gc.allGreenBeansCollected, gc.lifes));     // the beans are banked; lives at the max
        Catch();
        Assert.Equal(2, gc.lifes);                                        // hard, after a checkpoint: a life is taken
        Assert.True(LooseMonsters.Instance.heart2.activeSelf && !LooseMonsters.Instance.heart3.activeSelf);

        LooseMonsters.Instance.buttons[0].onClick.Invoke();               // PlayLevelAgain: from the checkpoint
        Engine.Frame();
        Assert.Equal(GameObject.FindGameObjectWithTag("Checkpoint").transform.position.x, PlayerAbilities.Instance.transform.position.x, 1);
        Assert.Empty(GameObject.FindGameObjectsWithTag("BoxBonus"));      // the beans before it are hidden
        Assert.Equal((2, 3), (gc.lifes, gc.greenBeansCollectedToCheckpoint));
        Assert.True(Engine.RunUntil(() => NewController.Instance.enabled, 200));    // after the 2.7 s counter
        Assert.Equal("2", Text("Canvas/Indicators/Lifes/Text"));
        Assert.True(Engine.RunUntil(() => gc.startFromCheckpoint == 2, 120));
        Assert.Equal(3, gc.lifes);                                        // the checkpoint's heart
        Assert.Equal("3", Text("Canvas/Indicators/Lifes/Text"));

        gc.lifes = 1;                                                     // the last life lost: a retry starts over
        Catch();
        LooseMonsters.Instance.buttons[0].onClick.Invoke();
        Engine.Frame();
        Assert.Equal((0, Saver.Instance.maxLifes, 0), (gc.startFromCheckpoint, gc.lifes, gc.greenBeansCollectedToCheckpoint));
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("BoxBonus").Length);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Checkpoint_HeartsUpToMaxLifes()
    {
        Level(before: () => (Saver.Instance.maxLifes, Saver.Instance.chanceFor2Lifes) = (4, true));    // as the lives perks set them
        var gc = GameControler.Instance;
        Assert.Equal(4, gc.lifes);
        gc.lifes = 1;
        Assert.True(Engine.RunUntil(() => gc.startFromCheckpoint == 1, 120));
        Assert.Equal(3, gc.lifes);                                        // two lives at once
        Assert.True(Engine.RunUntil(() => gc.startFromCheckpoint == 2, 120));
        Assert.Equal(4, gc.lifes);                                        // capped at maxLifes
        int hearts = Hearts();
        Assert.True(Engine.RunUntil(() => gc.startFromCheckpoint == 3, 120));
        Assert.Equal((4, hearts - 1), (gc.lifes, Hearts()));             // at the max the heart goes away
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J11_Pause()
    {
        var pad = new InputDevice("Xbox Controller");
        var p = Level(before: () => InputManager.AttachDevice(pad));
        var music = Music.Instance.GetComponent<AudioSource>();
        var anim = GameObject.Find("TimeControl").GetComponent<Animator>();
        float full = Music.Instance.defaultMusicVolume;
        Engine.RunSeconds(1.1f);
        Assert.Equal(full, music.volume);
        TestGame.Tap(KeyCode.Escape);
        Assert.True(Time.timeScale == 0f && PauseGame.Instance.gamePaused);
        Assert.Contains("Show", anim.TriggersSet);
        float x = p.transform.position.x;
        Engine.RunSeconds(1.5f);
        Assert.Equal((x, full / 4), (p.transform.position.x, music.volume));

        GameObject.Find("Canvas/PauseMenu/ResumeButton").GetComponent<Button>().onClick.Invoke();
        Assert.Contains("Hide", anim.TriggersSet);
        PauseGame.Instance.ResumeGame();                                  // the Hide animation's event
        Assert.Equal(1f, Time.timeScale);
        Engine.RunSeconds(1.5f);
        Assert.Equal(full, music.volume);
        Assert.True(p.transform.position.x > x);

        PadTap(pad, InputControlType.Menu);                               // the pad's menu button
        Assert.Equal(0f, Time.timeScale);
        PauseGame.Instance.ResumeGame();
        GameObject.Find("Canvas/PauseButton").GetComponent<Button>().onClick.Invoke();    // the on-screen button
        Assert.Equal(0f, Time.timeScale);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Pause_RefusedDuringIntroAndAfterDeath()
    {
        TestGame.Start();
        GameControler.Instance.tutorial = false;
        GameControler.Instance.SetLevelHard(1);
        Engine.Run(30);
        TestGame.Tap(KeyCode.Escape);                                              // during the intro
        Assert.True(Time.timeScale == 1f && !PauseGame.Instance.gamePaused && !PauseGame.Instance.pauseAllowed);
        Assert.True(Engine.RunUntil(() => NewController.Instance.enabled, 300));
        Catch();
        TestGame.Tap(KeyCode.Escape);                                              // dead
        Assert.True(Time.timeScale == 1f && !PauseGame.Instance.gamePaused);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J12_Tutorial()
    {
        TestGame.Start();                                                 // a new game: the level button leads to the tutorial
        PlayerPrefs.SetString("Jump", "UpArrow");                        // as ControlManager saves a rebound key
        GameObject.Find("CanvasOnScreen/MainButtons/NewGameButton").GetComponent<Button>().onClick.Invoke();
        Engine.Run(60);
        LevelController.Instance.levels[0].GetComponent<Button>().onClick.Invoke();
        Assert.True(Engine.RunUntil(() => Time.timeScale == 0f, 600));   // the "jump" zone
        var tut = TutController.Instance;
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
        Assert.True(tut.screenJump.activeSelf);
        Assert.Equal("UpArrow", tut.screenJump.transform.Find("Key/Text").GetComponent<Text>().text);
        Assert.False(PauseGame.Instance.pauseAllowed);
        TestGame.Tap(KeyCode.UpArrow);                                             // too soon after the hint opened
        Engine.RunSeconds(0.6f);
        TestGame.Tap(KeyCode.Space);                                               // not the bound key
        Assert.True(tut.screenJump.activeSelf && Time.timeScale == 0f);

        TestGame.Tap(KeyCode.UpArrow);
        Assert.True(!tut.screenJump.activeSelf && Time.timeScale == 1f && PauseGame.Instance.pauseAllowed);
        Assert.True(PlayerAbilities.Instance.jumped);                     // the hint's action is done
        Assert.True(Engine.RunUntil(() => tut.screenDoubleJump.activeSelf, 300));

        InputManager.AttachDevice(new InputDevice("Xbox Controller"));   // a device change restarts the tutorial
        Engine.RunSeconds(1.2f);
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
        Assert.NotSame(tut, TutController.Instance);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Engine.RunUntil(() => Time.timeScale == 0f, 600));   // the next hint shows the pad's jump button
        Assert.Equal("xboxAction1", Object.FindObjectOfType<ShowKeyOnTutorialScreen>().transform.Find("PadKey").GetComponent<Image>().sprite.name);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J12_OlderTutorialComponent()
    {
        var p = Level();
        Tutorial Make(string platform)
        {
            Tutorial t = null;
            Engine.Build(() =>
            {
                foreach (var b in new[] { "JumpButton", "SlowDownButton", "FastClimbingButton", "PauseButton" }) Scenes.Path("Canvas/Buttons/" + b);
                var screens = Scenes.Obj("Screens" + platform);
                t = Scenes.Obj("Tutorial", null, typeof(Tutorial)).GetComponent<Tutorial>();
                (t.platform, t.screens) = (platform, Enumerable.Range(0, 7).Select(i => Scenes.Obj("Screen" + i, screens, typeof(Animator))).ToArray());
                foreach (var s in t.screens) s.SetActive(false);
            });
            return t;
        }
        var wrong = Make("console");                                      // no such platform: it turns itself off
        Assert.False(wrong.gameObject.activeSelf || wrong.screens[0].transform.parent.gameObject.activeSelf);

        bool standalone = Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer;
        var tut = Make(standalone ? "standalone" : "mobile");
        tut.ShowScreen(3);
        Assert.True(tut.screens[2].activeSelf && Time.timeScale == 0f);
        Engine.RunSeconds(0.6f);
        tut.SetRunFalse();                                                // its button
        Engine.Frame();
        Assert.True(!tut.screens[2].activeSelf && Time.timeScale == 1f);
        Assert.True(GameObject.Find("Canvas/Buttons/JumpButton").activeSelf);
        tut.ShowScreen(4);                                                // brings the monster 15 behind
        Assert.Equal(p.transform.position.x - 15f, Enemy.Instance.transform.position.x, 3);
        Assert.Empty(Engine.Exceptions);
    }
}
