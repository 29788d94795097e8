/*
 * Builds level scenes in code. Level lays out ground, player, chasing enemy, camera, checkpoints,
 * bonuses, progression markers, finish and the in-game canvas with its pause and lose screens.
 * Tutorial runs Level and then adds a TutController wired to objects it finds by name, with its
 * hidden hint screens and trigger zones. The names, tags and canvas paths given here are what
 * later lookups by GameObject.Find and by tag depend on.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class Scenes
{
    /// <summary>
    /// Used both as the Ground object's layer and, shifted as 1 &lt;&lt; 8 = 256, as the player's
    /// groundLayer mask, so both must change together.
    /// </summary>
    const int GroundLayer = 8;
    /// <summary>
    /// A 1-wide trigger of this height centred at y 0 spans y -5000 to 5000.
    /// </summary>
    const float Tall = 10000f;    // without gravity a jump rises for good: checkpoints, finish and hint zones span the height

    /// <summary>Levels "1" to "10": a flat run. Beans and matches lie before x 13 (passed during the 1.5 s intro), checkpoints stand at
    /// x 25/40/55 with analytics progression markers 1/2/3 before them, and the finish at 70; the runner does 12 units/s.</summary>
    public static void Level1() { Level(); }

    /// <summary>The tutorial: level "1"'s objects plus TutController, its hint screens (_jump …) and zones jump, doubleJump, bonus.</summary>
    public static void Tutorial()
    {
        // Level must run first, because the GameObject.Find calls below look for TimeControl and
        // Canvas children.
        Level();
        var tut = Obj("TutController", null, typeof(TutController)).GetComponent<TutController>();
        tut.pauseGameScript = GameObject.Find("TimeControl").GetComponent<PauseGame>();
        tut.points = GameObject.Find("Canvas/Points");
        tut.stunningFart = GameObject.Find("Canvas/Indicators/StunningFart");
        tut.matches = GameObject.Find("Canvas/Indicators/Matches");
        tut.lifes = GameObject.Find("Canvas/Indicators/Lifes");
        tut.progressBar = GameObject.Find("Canvas/ProgressBar");
        tut.bonusPanel = GameObject.Find("Canvas/BonusPanel");
        // Each name must be a public field of TutController. GetField returns null for any other
        // name, and SetValue then throws. Each field gets a sprite named after it.
        foreach (var f in "xboxAction1 xboxAction2 xboxAction3 xboxAction4 psAction1 psAction2 psAction3 psAction4 dPadUp dPadRight dPadLeft".Split(' '))
            typeof(TutController).GetField(f).SetValue(tut, new Sprite { name = f });
        // Per name, the Key/Text and PadKey children are made before the screen itself, which is
        // then hidden. The array order, s[0] jump to s[7] bonus, matches the two tuple assignments
        // below.
        var s = new[] { "jump", "doubleJump", "climb", "fartDash", "stopEnemy", "fartJump", "matches", "bonus" }.Select(n =>
        {
            Path("Canvas/Screens/_" + n + "/Key/Text", typeof(Text));
            Path("Canvas/Screens/_" + n + "/PadKey", typeof(Image));
            var screen = Path("Canvas/Screens/_" + n, typeof(ShowKeyOnTutorialScreen));
            screen.SetActive(false);
            return screen;
        }).ToArray();
        (tut.screenJump, tut.screenDoubleJump, tut.screenClimb, tut.screenfartDash) = (s[0], s[1], s[2], s[3]);
        (tut.screenStopEnemy, tut.screenfartJump, tut.screenMatches, tut.screenBonus) = (s[4], s[5], s[6], s[7]);
        // The zones at x 22, 32 and 47 each stand a few units before checkpoints 25, 40 and 55. At
        // 12 units/s, x 22 is about 1.8 s from x 0.
        foreach (var (n, x) in new[] { ("jump", 22f), ("doubleJump", 32f), ("bonus", 47f) })
            Box(n, null, x, 0f, 1f, Tall, "Untagged", true, typeof(TutorialScreenStop));
    }

    static void Level()
    {
        // One empty clip array, shared as every checkpoint's cpClip.
        var clip = new[] { new AudioClip() };
        // Opening is made as a child of Heart, and Heart is registered under the resource name
        // "Heart".
        var heart = Engine.Prefab(Obj("Heart", null, typeof(SpriteRenderer)));
        Obj("Opening", heart);
        Engine.RegisterResource("Heart", heart);

        // Centred at x 150 with width 400 and height 2, the ground spans x -50 to 350 with its top
        // at y 0. The enemy at x -12 and the finish at 70 therefore lie above it.
        Box("Ground", null, 150f, -1f, 400f, 2f, "Ground", false).layer = GroundLayer;
        var start = Obj("Start");
        start.tag = "Start";

        // A 1 × 1 box centred at y 0.5 rests on the ground top at y 0. It is not a trigger, so it
        // collides physically.
        var player = Box("Player", null, 0f, 0.5f, 1f, 1f, "Player", false, typeof(Rigidbody2D), typeof(AudioSource),
            typeof(PlayerSounds), typeof(PlayerAbilities), typeof(NewController));
        player.GetComponent<PlayerAbilities>().groundLayer = 1 << GroundLayer;
        Runner(player);
        Obj("BoosterController", null, typeof(BoostersController));
        Obj("ScoreCollector", null, typeof(ScoreCollector)).tag = "ScoreCollector";    // the computer runners find it by tag

        // The enemy starts 12 units behind the player. Its Mouth child, at local x 1 and 2 wide,
        // covers world x -12 to -10 and carries Death.
        var enemy = Obj("Enemy", null, typeof(Animator), typeof(AudioSource), typeof(AudioSource), typeof(Enemy), typeof(EnemyAnimationIntro));
        enemy.tag = "Enemy";
        enemy.transform.position = new Vector3(-12f, 1.5f, 0f);
        Obj("EnemyGrowlSound", enemy, typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(EnemyGrowlSounds));
        Box("Mouth", enemy, 1f, 0f, 2f, 3f, "Untagged", true, typeof(Death));

        // The camera follows from the Start transform with a 3 × 5 focus area and a look-ahead of
        // 5 units in x.
        var cam = Obj("Main Camera", null, typeof(Camera), typeof(CameraFollow));
        cam.tag = "MainCamera";
        var follow = cam.GetComponent<CameraFollow>();
        (follow.startPosition, follow.focusAreaSize, follow.lookAheadDstX) = (start.transform, new Vector2(3f, 5f), 5f);
        // Coin, Match and Star are parented to the camera, so they move with the view.
        var collect = Obj("CollectPoints", cam);
        foreach (var n in new[] { "Coin", "Match", "Star" }) Obj(n, collect);

        var tags = new[] { "Checkpoint", "Checkpoint 2", "Checkpoint 3" };
        for (int i = 0; i < 3; i++)
        {
            // Checkpoint i stands at x 25 + 15i, that is 25, 40 and 55, and gets number i + 1 and
            // the tag of the same name.
            var cp = Box(tags[i], null, 25f + 15f * i, 0f, 1f, Tall, tags[i], true, typeof(AudioSource), typeof(SpriteRenderer), typeof(Checkpoint));
            var c = cp.GetComponent<Checkpoint>();
            (c.checkpointNumber, c.cpClip, c.checkpointActive, c.checkpointNotActive) = (i + 1, clip, Obj("Active", cp), Obj("NotActive", cp));
            // The spawn point sits half a unit up, the same height as the player's start.
            Obj("SpawnPoint", cp).transform.localPosition = new Vector3(0f, 0.5f, 0f);
        }
        // Each tuple is x, tag and kind. "Coin" becomes a GreenBean tagged BoxBonus, and "Match"
        // becomes a Match tagged Match that also gets ReplaceMatch. The last one, at x 12, still
        // lies before 13.
        foreach (var (x, tag, what) in new[] { (4f, "BoxBonus", "Coin"), (6f, "Match", "Match"), (8f, "BoxBonus", "Coin"),
                                               (10f, "Match", "Match"), (12f, "BoxBonus", "Coin") })
        {
            var b = Box(what == "Coin" ? "GreenBean" : "Match", null, x, 0.5f, 1f, 1f, tag, true, typeof(Animator), typeof(BonusScript));
            b.GetComponent<BonusScript>().whatIsIt = what;
            if (tag == "Match") b.AddComponent<ReplaceMatch>();
        }
        // Markers at 5 + 15i fall at 20, 35 and 50, each 5 units before checkpoints 25, 40 and 55.
        for (int i = 1; i <= 3; i++)
            Box("Progression" + i, null, 5f + 15f * i, 0f, 1f, Tall, "Untagged", true, typeof(AnalyticsLevelProgression))
                .GetComponent<AnalyticsLevelProgression>().levelProgressionNumber = i;
        // The finish is tagged "Win" and stands 15 units past the last checkpoint.
        Box("Finish", null, 70f, 0f, 1f, Tall, "Win", true, typeof(Win));

        // These paths include the Canvas/Points and Canvas/Indicators/... names that Tutorial
        // later finds with GameObject.Find.
        var canvas = Obj("Canvas", null, typeof(Canvas));
        Path("Canvas/Indicators", typeof(Animator));
        Path("Canvas/Indicators/GreenBeans/Text", typeof(Text));
        Path("Canvas/Indicators/Lifes/Text", typeof(Text));
        Path("Canvas/Indicators/StunningFart/StunningFartImage/Counter", typeof(Image));
        Path("Canvas/Indicators/StunningFart/StunningFartImage", typeof(Image));
        Path("Canvas/Indicators/Matches/MatchesImage/MatchesCounter", typeof(Image));
        Path("Canvas/Indicators/Matches/MatchesImage", typeof(Animation));
        Path("Canvas/Indicators/Matches/Text", typeof(Text));
        Path("Canvas/Points/GreenBeans/Text", typeof(Text));
        Path("Canvas/Points/GoldBeans/Text", typeof(Text));
        foreach (var p in new[] { "Canvas/Points", "Canvas/BonusPanel", "Canvas/Counters/CheckpointCounter" }) Path(p);
        Path("Canvas/Counters/StartRun", typeof(Text), typeof(LocalizedText), typeof(RunTextChange));
        // Found by tag, not by name.
        Path("Canvas/LooseScreenSpawnPoint").tag = "LooseScreenSpawnPoint";
        Path("Canvas/StunningFartsWarning", typeof(Animator), typeof(AudioSource), typeof(StunningFartsWarning));
        Path("Canvas/FadeScreen", typeof(Animator), typeof(FadeScreen));
        Obj("ProgressBar", canvas, typeof(ProgressBarScript));

        // TimeControl and InGameGUI are looked up right after this call. GameObject.Find returns
        // null for a missing object, and GetComponent on that null would throw.
        SceneBasics();
        var pauseButton = Btn("PauseButton", canvas, null, typeof(PauseButton));    // on-screen pause; the pause menu's Hide animation ends in PauseGame.ResumeGame
        // The listener is bound to this button's own PauseButton component.
        pauseButton.onClick.AddListener(pauseButton.GetComponent<PauseButton>().Pause);
        var resume = Btn("ResumeButton", Path("Canvas/PauseMenu"), null, typeof(UnpauseButton));
        resume.onClick.AddListener(resume.GetComponent<UnpauseButton>().ResumeGame);
        // This is the same PauseGame that Tutorial later hands to TutController.
        GameObject.Find("TimeControl").GetComponent<PauseGame>().resumeButton = resume.gameObject;
        // The lose screen is built once as a prefab and kept on InGameGUI.
        GameObject.Find("InGameGUI").GetComponent<InGameGUI>().looseScreenPrefab = LooseScreen();
        FillInspector();
    }

    /// <summary>The lose screen that InGameGUI instantiates: LooseMonsters with hearts, the bean sign and its three buttons.</summary>
    static GameObject LooseScreen()
    {
        // Built as a prefab, so each listener below looks up its handler at click time.
        var root = Engine.Prefab(Ui("LooseScreen", null, typeof(Animator), typeof(LooseMonsters)));
        var lm = root.GetComponent<LooseMonsters>();
        foreach (var f in "heartSign heart1 heart2 heart3 greenBeanSign greenBeanText greenBeanOnSign middleLeftHand middleRightHand".Split(' '))
            Field(lm, f);
        // The prefab's buttons reach the clone's handlers (a listener on the prefab would call the prefab's script).
        lm.buttons = new (string, UnityAction, Type[])[] {
            ("PlayLevelAgain", () => GameControler.Instance.PlayLevelAgain(), Type.EmptyTypes),
            ("StartFromBeggining", () => Object.FindObjectOfType<StartFromBeggining>().StartFromBeg(), new[] { typeof(StartFromBeggining) }),
            ("BackToMenuButton", () => Object.FindObjectOfType<BackToMenuButton>().BackToMenu(), new[] { typeof(BackToMenuButton) }) }
            .Select(b => Btn(b.Item1, root, b.Item2, b.Item3)).ToArray();
        // PlayLevelAgain, the first tuple, is the button selected first.
        lm.firstSelectedButton = lm.buttons[0].gameObject;
        return root;
    }

    /// <summary>An object at local (x, y) with a box collider of w × h.</summary>
    static GameObject Box(string name, GameObject parent, float x, float y, float w, float h, string tag, bool trigger, params Type[] types)
    {
        // The extra component types are added before the collider.
        var g = Obj(name, parent, types);
        // Unity throws when a tag is assigned that is not defined in the project.
        g.tag = tag;
        // The position is local, so for a child such as Mouth, x and y are offsets from its
        // parent.
        g.transform.localPosition = new Vector3(x, y, 0f);
        var box = g.AddComponent<BoxCollider2D>();
        (box.size, box.isTrigger) = (new Vector2(w, h), trigger);
        return g;
    }
}
