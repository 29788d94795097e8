using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>J10 Win a level, J13/J14/J15 the shop, J20 Save and load, J21 Credits and end game, and the rules they rest on.</summary>
public class ShopAndSaveTests
{
    static Saver Save => Saver.Instance;
    static string Scene => SceneManager.GetActiveScene().name;
    static Perk Perk(int i) => UpgradesController.Instance.perks[i];
    static PerkSlot Slot(int n) => GameObject.Find("Shop/Upgrades/Slot" + n).GetComponent<PerkSlot>();
    static MiniatureController Miniature(int i) => DoodlersController.Instance.miniatures[i];
    static Button Btn(string path) => GameObject.Find(path).GetComponent<Button>();
    static string Txt(string path) => GameObject.Find(path).GetComponent<Text>().text;
    static bool Triggered(string path, string trigger) => GameObject.Find(path).GetComponent<Animator>().TriggersSet.Contains(trigger);

    /// <summary>A click as the pointer gives it (refused while the button is not interactable), then a second of frames.</summary>
    static void Click(Component c, int frames = 60)
    {
        c.GetComponent<Button>().OnPointerClick(null);
        Engine.Run(frames);
    }

    /// <summary>The menu on a fresh save with <paramref name="beans"/> green beans (bought as the bean offer does), in the shop.</summary>
    static void Shop(int beans)
    {
        TestGame.Start();
        PointsAndStarsCotroller.Instance.AddPoints(beans);
        Click(Btn("CanvasOnScreen/MainButtons/ShopButton"));
        MainMenuCameraController.Instance.ScreenDoodlers();    // the camera animation's event
    }

    /// <summary>Highlights the perk (which sets its price, as pointer enter or pad selection does) and clicks it.</summary>
    static void ClickPerk(Perk perk) { perk.OnSelect(null); Click(perk); }

    /// <summary>Starts level <paramref name="level"/> from the menu (no tutorial), lets the intro pass and touches the finish.</summary>
    static void ReachFinish(int level)
    {
        GameControler.Instance.tutorial = false;
        GameControler.Instance.SetLevelHard(level);
        Engine.RunUntil(() => Scene == level.ToString(), 10);
        ToTheFinish();
    }

    /// <summary>Once the intro is over, puts the runner just before the finish (past any tutorial hint) to run into it.</summary>
    static void ToTheFinish() { Engine.RunSeconds(1.6f); PlayerAbilities.Instance.transform.position = new Vector3(68.5f, 0.5f, 0f); }

    [Fact]
    public void J10_WinALevel()
    {
        TestGame.Start();
        ReachFinish(1);
        Assert.True(Engine.RunUntil(() => Scene == "Win", 400));
        Engine.Run(5);
        UnityEngine.Object.FindObjectOfType<LeftMonsterWinScene>().StartWinController();    // the monster's animation event
        Engine.RunSeconds(10f);

        // The level's three beans lie in the intro's stretch: all collected, ratio 1, three gold beans.
        Assert.Equal((3, 3), (GameControler.Instance.allGreenBeansInLevel, Save.levels[1].highscore));
        Assert.Equal((true, true, 3, 3), (Save.levels[1].completed, Save.levels[2].unlocked, Save.greenBeans, Save.goldBeans));
        Assert.All(new[] { "goldBean1", "goldBean2", "goldBean3" }, b => Assert.True(Triggered("WinController/" + b, "Show")));
        Assert.Equal("3", Txt("Canvas/Points/GoldBeans/Text"));
        Assert.All(WinController.Instance.buttonsUI, b => Assert.True(b.interactable));
        Assert.Equal("winCrazy", Music.Instance.GetComponent<AudioSource>().clip.name);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>Gold beans from the bean ratio (0.45 → 2, 0.9 → 3, else 1), the highscore only raised and the gain over it
    /// paid; harder pays one bean (no green ones) once, a harder replay nothing.</summary>
    [Theory]
    [InlineData(8, 20, 0, false, false, 1, 1, 8)]
    [InlineData(9, 20, 0, false, false, 2, 2, 9)]
    [InlineData(18, 20, 1, false, false, 3, 2, 18)]
    [InlineData(17, 20, 3, false, false, 3, 0, 17)]
    [InlineData(0, 0, 0, false, false, 1, 1, 0)]
    [InlineData(20, 20, 2, true, false, 2, 1, 0)]
    [InlineData(20, 20, 2, true, true, 2, 0, 0)]
    public void WinPaysGoldBeansByRatioAndBest(int collected, int inLevel, int best, bool harder, bool harderDone, int highscore, int goldPaid, int greenPaid)
    {
        TestGame.Start();
        (Save.levels[3].highscore, Save.levels[3].completedHarder) = (best, harderDone);
        var gc = GameControler.Instance;
        (gc.levelToLoad, gc.allGreenBeansCollected, gc.allGreenBeansInLevel) = (3, collected, inLevel);
        gc.difficulty = harder ? GameControler.Difficulty.harder : GameControler.Difficulty.hard;
        Engine.LoadScene("Win");
        Engine.Run(5);

        Assert.Equal(highscore, Save.levels[3].highscore);
        Assert.Equal((goldPaid, greenPaid), (Save.goldBeans, Save.greenBeans));
        Assert.Equal(highscore > best, Save.levels[4].unlocked);
        Assert.True(Save.levels[3].completedHarder == (harder || harderDone));
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>Chosen before the tutorial, a level follows its win (with 3 matches); the tutorial sign's win returns to the menu.</summary>
    [Fact]
    public void TutorialWinGoesOnToTheLevelOrTheMenu()
    {
        foreach (var level in new[] { true, false })
        {
            TestGame.Start();    // a new game: the tutorial comes first
            Click(Btn("CanvasOnScreen/MainButtons/NewGameButton"));
            if (level) Click(LevelController.Instance.levels[0], 0);
            else GameObject.Find("Levels/TutorialSign/Tutorial").GetComponent<TutorialLevelSelect>().OnClick();
            Assert.True(Engine.RunUntil(() => Scene == "Tutorial", 200));
            ToTheFinish();
            Assert.True(Engine.RunUntil(() => Scene != "Tutorial", 400));
            Assert.Equal((level ? "1" : "MainMenu", 1, false), (Scene, Save.levels[0].highscore, GameControler.Instance.tutorial));
            Assert.True(!level || Save.matches == 3);
            Assert.Equal(1, GameControler.Instance.levelToLoad);
        }
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>Level 10's first win plays the ending, a later one the usual Win screen; the win that brings the gold beans
    /// to 43 opens GameCompleted, a later one shows the Win buttons.</summary>
    [Fact]
    public void EndingsShowOnce()
    {
        TestGame.Start();
        Save.goldBeans = 42;
        foreach (var expected in new[] { "EndGame", "GameCompleted", "Win" })
        {
            ReachFinish(10);
            Engine.RunUntil(() => Scene != "10", 400);
            if (Scene == "Win") UnityEngine.Object.FindObjectOfType<LeftMonsterWinScene>().StartWinController();
            Engine.RunUntil(() => Scene != "Win", 1000);
            Assert.Equal(expected, Scene);
        }
        Assert.Equal((1, 1, 45), (PlayerPrefs.GetInt("Win"), PlayerPrefs.GetInt("GameCompletedShowed"), Save.goldBeans));
        Assert.All(WinController.Instance.buttonsUI, b => Assert.True(b.interactable));
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>After level 10's ending: EndGame's music, the credits (its music), their back button and camera event both
    /// asking for the Win screen, once; GameCompleted plays its music and leaves for the menu.</summary>
    [Fact]
    public void J21_CreditsAndEndGame()
    {
        TestGame.Start();
        string Music() => global::Music.Instance.GetComponent<AudioSource>().clip.name;
        (GameControler.Instance.levelToLoad, GameControler.Instance.allGreenBeansInLevel) = (10, 5);
        Engine.LoadScene("EndGame");
        Engine.Run(5);
        Assert.Equal("endGame", Music());
        UnityEngine.Object.FindObjectOfType<EndGameAnimation>().LoadCredits();    // animation events
        Engine.Run(5);
        Assert.Equal(("Credits", "credits"), (Scene, Music()));
        UnityEngine.Object.FindObjectOfType<BackButtonCredits>().GoToMainMenu();
        UnityEngine.Object.FindObjectOfType<CreditsCamera>().GoToMainMenu();
        Engine.RunSeconds(3f);
        Assert.Equal("Win", Scene);
        Assert.Single(UnityEngine.Analytics.AnalyticsEvent.Sent, e => e.Key == "level_complete");    // the Win screen was asked for once

        Engine.LoadScene("GameCompleted");
        Engine.Run(5);
        Assert.Equal("completeGame", Music());
        UnityEngine.Object.FindObjectOfType<GameCompletedController>().End();
        Engine.Run(2);
        Assert.Equal(("MainMenu", "MainMenu"), (Scene, Music()));           // the menu's music comes back
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J13_ShopUpgrades()
    {
        Shop(40);
        Click(Btn("Shop/PerksButton"));
        Assert.Equal(WhichScreen.ScreenName.perks, WhichScreen.Instance.currentScreen);
        ClickPerk(Perk(0));    // bought at 7, the next perk costs 9
        Assert.Equal((true, 33, 9), (Perk(0).unlocked, Save.greenBeans, UpgradesController.Instance.actualPerkPrice));
        ClickPerk(Perk(0));    // slotted
        Assert.Equal((Perk(0), 55f), (Slot(1).assignedPerk, Save.fartDashX));
        Click(Slot(4).transform.Find("Lock"));
        Assert.True(Slot(4).unlocked);
        Assert.Equal("3", Txt("CanvasOnScreen/Points/GreenBeanText"));
        Click(Btn("CanvasOnScreen/BackButton"));
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(TestGame.SaveFolder, "Perks.dat")));
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>Each perk's bought price rises by 2 below an average best of 2 gold beans (or with no level won), 4 below 3,
    /// 6 at 3; levels with no gold bean (and the tutorial) are left out of the average.</summary>
    [Theory]
    [InlineData("", 2)]
    [InlineData("1 2", 2)]
    [InlineData("2 3", 4)]
    [InlineData("3 0 3", 6)]
    public void PerkPriceRisesWithTheAverageBest(string bests, int rise)
    {
        Shop(20);
        Save.levels[0].highscore = 1;
        var scores = bests.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
        for (int i = 0; i < scores.Length; i++) Save.levels[i + 1].highscore = scores[i];
        ClickPerk(Perk(3));
        Assert.Equal((13, 7 + rise, 7 + rise), (Save.greenBeans, UpgradesController.Instance.actualPerkPrice, PlayerPrefs.GetInt("actualPerkPrice")));
    }

    /// <summary>Each slotted perk writes its value into Saver and its removal restores the default; a perk put into a full
    /// slot takes the place of the one there (restoring its default), or goes into the bought extra slot.</summary>
    [Fact]
    public void PerkSlotsWriteAndRestoreSaverValues()
    {
        Shop(1000);
        Func<float>[] value = { () => Save.fartDashX, () => Save.fartJumpVelocity, () => Save.waitTimeAfterBooster,
            () => Save.enemySlowTime, () => Save.slowEnemyAmount, () => Save.maxLifes, () => Save.chanceFor2Lifes ? 1 : 0 };
        float[] defaults = { 45f, 48f, 2.5f, 3f, 1f, 3f, 0f };
        for (int i = 0; i < 7; i++) ClickPerk(Perk(i));
        Assert.All(UpgradesController.Instance.perks, p => Assert.True(p.unlocked));
        for (int i = 0; i < 7; i++)
        {
            ClickPerk(Perk(i));
            Assert.Equal(Perk(i).upgradeValue, value[i]());
            Perk(i).defaultSlot.ClickPerkInSlot();
            Engine.Run(60);
            Assert.Equal((defaults[i], 0), (value[i](), Perk(i).assignedSlotNumber));
        }
        ClickPerk(Perk(0));
        ClickPerk(Perk(1));
        Assert.Equal((45f, 58f, 0), (Save.fartDashX, Save.fartJumpVelocity, Perk(0).assignedSlotNumber));
        Click(Slot(4).transform.Find("Lock"));
        ClickPerk(Perk(0));
        Assert.Equal((55f, 58f, 4), (Save.fartDashX, Save.fartJumpVelocity, Perk(0).assignedSlotNumber));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J14_ShopMatchesAndBeans()
    {
        Shop(0);
        GameObject.Find("Shop/BeansOffer").GetComponent<ChooseOffer>().AddPoints();
        Click(Btn("Shop/Match"));
        Assert.Equal((95, 1), (Save.greenBeans, Save.matches));
        Assert.Equal(("1", "95"), (Txt("CanvasOnScreen/Points/MatchText"), Txt("CanvasOnScreen/Points/GreenBeanText")));
        Assert.True(Triggered("Shop/Match", "Buy") && Triggered("Shop/Baba", "Nod"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J15_Characters()
    {
        Shop(60);
        var blue = DoodlersController.Instance.doodler[1];
        Click(Miniature(1));    // the first click shows the character, the second buys and picks it
        Assert.True(blue.gameObject.activeSelf && !blue.unlocked);
        Click(Miniature(1));
        Assert.True(blue.unlocked && Save.LoadDoodler("DoodlerBlue"));
        Assert.Equal((10, "DoodlerBlue"), (Save.greenBeans, PlayerPrefs.GetString("CurrentSkin")));
        Assert.False(Miniature(1).transform.GetChild(0).gameObject.activeSelf);    // the price is gone
        Assert.Equal("10", Txt("DoodlersRoom/Miniature2/Price/Text"));              // a gold-only character's tag: its gold beans
        Cursor.visible = true;
        Miniature(3).SendMessage("OnMouseOver");                                    // hovering a character outside the demo

        var voice = new AudioClip { name = "blue" };
        LoadSkin.Instance.bodies[1].GetComponent<PlayerSkinSounds>().happyClip = voice;
        GameControler.Instance.tutorial = false;
        GameControler.Instance.SetLevelHard(1);
        Assert.True(Engine.RunUntil(() => Scene == "1", 10));
        Engine.Run(5);
        Assert.Same(voice, PlayerAbilities.Instance.transform.Find("Skin").GetComponent<PlayerSkinSounds>().happyClip);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>Too few beans: a perk, the extra slot, a match and a character are refused (Baba hits, the counter shakes);
    /// a gold-bean character can't be bought with green beans, nor a character outside the demo at all.</summary>
    [Fact]
    public void ShopRefusesWhatTheBeansDoNotCover()
    {
        Shop(4);
        Click(Btn("Shop/PerksButton"));
        ClickPerk(Perk(0));
        Click(Slot(4).transform.Find("Lock"));
        Click(Btn("Shop/Match"));
        Assert.False(Perk(0).unlocked || Slot(4).unlocked);
        Assert.Equal((4, 0), (Save.greenBeans, Save.matches));
        Assert.True(Triggered("CanvasOnScreen/Points", "Error") && Triggered("Shop/Baba", "Hit"));

        PointsAndStarsCotroller.Instance.AddPoints(200);
        foreach (var i in new[] { 2, 2, 3, 3 }) Click(Miniature(i));
        Assert.False(DoodlersController.Instance.doodler[2].unlocked || DoodlersController.Instance.doodler[3].unlocked);
        Assert.Equal((204, ""), (Save.greenBeans, PlayerPrefs.GetString("CurrentSkin")));
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>Quitting and starting again: the new Saver and the shop read back beans, levels, matches, perks, the extra
    /// slot, the perk price and the characters.</summary>
    [Fact]
    public void J20_SaveAndLoad()
    {
        Shop(200);
        Click(Btn("Shop/PerksButton"));
        ClickPerk(Perk(5));    // bought, then slotted: 4 lives
        ClickPerk(Perk(5));
        Click(Slot(4).transform.Find("Lock"));
        Click(Btn("CanvasOnScreen/BackButton"));
        Click(Btn("Shop/Match"));
        Click(Miniature(1));
        Click(Miniature(1));
        (Save.levels[1].highscore, Save.levels[2].unlocked) = (2, true);    // as a win leaves them
        Save.SaveLevels();

        TestGame.Restart();
        Assert.Equal((108, 1, 2), (Save.greenBeans, Save.matches, Save.levels[1].highscore));
        Assert.Equal("108", Txt("CanvasOnScreen/Points/GreenBeanText"));
        var map = LevelController.Instance.levels;    // levels 1 and 2 open, 3 locked
        Assert.Equal((2, true, false), (map[0].levelHighscore, map[1].unlocked, map[2].unlocked));
        Assert.True(Perk(5).unlocked && Slot(4).unlocked && DoodlersController.Instance.doodler[1].unlocked);
        Assert.Equal((Perk(5), 4, 9), (Slot(3).assignedPerk, Save.maxLifes, UpgradesController.Instance.actualPerkPrice));
        Assert.Equal("DoodlerBlue", PlayerPrefs.GetString("CurrentSkin"));
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>PointsAndStarsCotroller.ResetAll wipes the PlayerPrefs part of the save (perk price, chosen character, the
    /// ending flags): a new start comes back with their defaults.</summary>
    [Fact]
    public void ResetAllWipesThePrefs()
    {
        TestGame.Start();
        PlayerPrefs.SetInt("actualPerkPrice", 15);
        PlayerPrefs.SetString("CurrentSkin", "DoodlerBlue");
        PlayerPrefs.SetInt("Win", 1);
        PointsAndStarsCotroller.Instance.ResetAll();
        TestGame.Restart();
        Assert.Equal(7, UpgradesController.Instance.actualPerkPrice);
        Assert.Equal(("", 0), (PlayerPrefs.GetString("CurrentSkin"), PlayerPrefs.GetInt("Win")));
        Assert.Empty(Engine.Exceptions);
    }
}
