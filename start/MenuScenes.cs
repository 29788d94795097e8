/*
 * Builds the menu scenes in code as plain GameObjects and components, and wires the references and
 * button listeners that the game scripts read. Each scene method first calls Persistent for the
 * objects carried between scenes. It then builds its own objects with the helpers Ui, Btn, Field
 * and At, and ends with FillInspector. FillInspector gives every serialized field still null an
 * empty string, an empty array or a blank child. Order matters: FillInspector runs after all
 * explicit wiring so it only fills gaps. Objects that must start inactive are switched off after
 * it, because FindObjectsOfType only returns active objects.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The menu scenes: MainMenu (with the objects kept by DontDestroyOnLoad), Win, EndGame, Credits and GameCompleted.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Instance fields of any access, so GetField and SetValue can reach private serialized fields
    /// such as harderButton; FillInspector adds DeclaredOnly to this to read one class level at a
    /// time.
    /// </summary>
    const BindingFlags AnyField = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// The objects kept by DontDestroyOnLoad. Every menu scene holds them; when they already live, the new copies
    /// destroy themselves in Awake (the game's own duplicate checks).
    /// </summary>
    public static LocalizationManager Persistent(GameObject[] skins = null)
    {
        Obj("Saver", null, typeof(Saver));
        Obj("GameControler", null, typeof(GameControler));
        // The Music component gets sixteen clips in this order: MainMenu, 1 to 10, then five named
        // ones. Only the name of each clip is set.
        Obj("Music", null, typeof(AudioSource), typeof(Music)).GetComponent<Music>().clips =
            "MainMenu 1 2 3 4 5 6 7 8 9 10 credits endGame completeGame winCrazy winCalm".Split(' ').Select(n => new AudioClip { name = n }).ToArray();
        var lm = Obj("LocalizationManager", null, typeof(LocalizationManager)).GetComponent<LocalizationManager>();
        // For each Language enum name, the LocalizationManager field of exactly that name gets the
        // name plus ".json". Every enum name must have a matching public field, or GetField
        // returns null and SetValue throws.
        foreach (var l in Enum.GetNames(typeof(LocalizationManager.Language))) typeof(LocalizationManager).GetField(l).SetValue(lm, l + ".json");
        Obj("PointsAndStarsController", null, typeof(PointsAndStarsCotroller));
        Obj("SteamAchivements", null, typeof(SteamAchivements));
        Obj("ControlManagerPadKeys", null, typeof(ControlManagerPadKeys));
        // Scenes that call Persistent() with no skins still get a non-null, empty bodies array.
        Obj("LoadSkin", null, typeof(LoadSkin)).GetComponent<LoadSkin>().bodies = skins ?? new GameObject[0];
        // Returned so MainMenu can hang the language toggles and the information text on the same
        // instance.
        return lm;
    }

    /// <summary>A character skin prefab as LoadSkin and Doodler use it.</summary>
    public static GameObject SkinPrefab(string name) { return Engine.Prefab(Skin(name, null)); }

    /// <summary>A character skin, on a runner or as a prefab: Animator, sounds and Body/Farts/FartStop.</summary>
    static GameObject Skin(string name, GameObject parent)
    {
        var skin = Obj(name, parent, typeof(Animator), typeof(AudioSource), typeof(PlayerSkinSounds));
        // The inner calls run first, giving the chain skin → Body → Farts → FartStop, with the
        // ParticleSystem only on FartStop.
        Obj("FartStop", Obj("Farts", Obj("Body", skin)), typeof(ParticleSystem));
        return skin;
    }

    /// <summary>
    /// Builds the HUD, camera rig, level map, navigation, shop, characters room, settings and
    /// multiplayer room in that order. It then runs FillInspector and deactivates the controls page
    /// last.
    /// </summary>
    public static void MainMenu()
    {
        // The order of these four prefabs is also the character order: Doodler i in the characters
        // room takes skins[i], so there must be at least as many skins as characters.
        var skins = new[] { "Doodler", "DoodlerBlue", "DoodlerGold", "DoodlerFull" }.Select(SkinPrefab).ToArray();
        var lm = Persistent(skins);
        var es = SceneBasics();
        foreach (var p in new[] { "Canvas/Indicators/GreenBeans/Text", "Canvas/Indicators/Lifes/Text", "Canvas/Indicators/Matches/Text", "Canvas/Points/GreenBeans/Text",
            "Canvas/Points/GoldBeans/Text", "CanvasOnScreen/Points/GreenBeanText", "CanvasOnScreen/Points/GoldBeanText",
            "CanvasOnScreen/Points/MatchText", "CanvasOnScreen/Points/GoldBeanMaxText" }) Path(p, typeof(Text));
        Path("Canvas/Indicators", typeof(Animator)); Path("Canvas/Counters/CheckpointCounter"); Path("Canvas/Counters/StartRun");
        Path("Canvas/LooseScreenSpawnPoint").tag = "LooseScreenSpawnPoint";
        var points = Path("CanvasOnScreen/Points", typeof(Animator), typeof(MenuPointsAnimation)).GetComponent<Animator>();
        // Built with no click handler because BackButtonMenu only exists once Btn has added it;
        // the listener is attached on the next line. The same pattern recurs for levels, the
        // match, perks, miniatures and the win buttons.
        var back = Btn("BackButton", Path("CanvasOnScreen"), null, typeof(AudioSource), typeof(Animator), typeof(BackButtonMenu));
        back.onClick.AddListener(back.GetComponent<BackButtonMenu>().BackButton);
        // Three separate AudioSources, since Ui adds one component per listed type, duplicates
        // included.
        Obj("ClickSound", null, typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(ClickSound));
        Obj("WhichScreen", null, typeof(WhichScreen));

        // The camera rig: its Animator moves between the screens; LevelsCameraMovement pans the level map.
        var rig = Obj("MainMenuCamera", null, typeof(Animator), typeof(MainMenuCameraController), typeof(LevelsCameraMovement));
        // The MainCamera tag is what makes Camera.main return this camera.
        Obj("Camera", rig, typeof(Animator), typeof(Camera)).tag = "MainCamera";
        var mmcc = rig.GetComponent<MainMenuCameraController>();
        var lcm = rig.GetComponent<LevelsCameraMovement>();
        mmcc.levelsCameraPosition = At("LevelsCameraPosition", 150, 108);
        // Each bound is a root Transform placed by At and stored by field name: up at (0, 200),
        // right at (300, 0), down and left at the origin. The names must match public fields of
        // LevelsCameraMovement exactly.
        foreach (var (f, x, y) in new[] { ("boundUp", 0, 200), ("boundDown", 0, 0), ("boundLeft", 0, 0), ("boundRight", 300, 0) })
            typeof(LevelsCameraMovement).GetField(f).SetValue(lcm, At(f, x, y));
        mmcc.pointsAnimator = points;
        mmcc.backButtonAnimator = back.GetComponent<Animator>();
        mmcc.windSound = Obj("WindSound", null, typeof(AudioSource), typeof(WindWhistleScript)).GetComponent<WindWhistleScript>();
        (mmcc.windSound.audioClips, mmcc.windSound.pitchMin, mmcc.windSound.pitchMax) = (new[] { new AudioClip { name = "Wind" } }, 0.8f, 1.2f);
        var buttons = Path("CanvasOnScreen/MainButtons");
        var newGame = Btn("NewGameButton", buttons, mmcc.GoToSinglePlayer);
        var shop = Btn("ShopButton", buttons, mmcc.GoToDoodlers);
        Btn("SettingsButton", buttons, mmcc.GoToSettings);

        // The level map: levels 1-5 on the lower row, 6-10 on the upper one; the difficulty panel; the tutorial sign.
        var lc = Obj("LevelController", null, typeof(LevelController)).GetComponent<LevelController>();
        lc.levels = Enumerable.Range(1, 10).Select(n =>
        {
            // Called for every level, so each row's position is set again on each pass, always to
            // the same value for that row.
            var row = Path(n <= 5 ? "Levels/Lower" : "Levels/Upper");
            row.transform.localPosition = new Vector3(0, n <= 5 ? -50 : 50);
            var level = Btn("Level" + n, row, null, typeof(BoxCollider2D), typeof(Level)).GetComponent<Level>();
            level.levelNumber = n;
            // Levels sit n × 30 along their row: level 3 at local x 90 in the lower row, level 6
            // at x 180 in the upper row.
            level.transform.localPosition = new Vector3(n * 30, 0);
            level.GetComponent<Button>().onClick.AddListener(level.OnClick);
            return level;
        }).ToArray();
        var difficulty = Obj("DifficultyPanel", null, typeof(Animator));
        var easy = Btn("EasyButton", difficulty, () => lc.ChooseDifficulty(true));
        var harder = Btn("HarderButton", difficulty, () => lc.ChooseDifficulty(false));
        // The field is not public, so the lookup needs AnyField; GetField with default flags would
        // return null here.
        typeof(LevelController).GetField("harderButton", AnyField).SetValue(lc, harder);
        lc.anim = difficulty.GetComponent<Animator>();
        lc.cameraMovement = lcm;
        lc.backButtonAnimator = mmcc.backButtonAnimator;
        lc.pointsAnimator = points;
        // The inner call builds TutorialSign under Levels first; Tutorial then becomes its child.
        Obj("Tutorial", Obj("TutorialSign", Path("Levels"), typeof(Animator)), typeof(Animator), typeof(BoxCollider2D), typeof(TutorialLevelSelect));
        var nc = Obj("Notifications", null, typeof(NotificationsController)).GetComponent<NotificationsController>();
        (nc.goldBeansKey, nc.fartKey, nc.calmKey, nc.matchesKey, nc.perkKey, nc.skillKey) = ("notification_gold_beans",
            "notification_fart", "notification_calm", "notification_matches", "notification_perk", "notification_skill");
        var gnm = Obj("GuiNavigationManager", null, typeof(GuiNavigationManager)).GetComponent<GuiNavigationManager>();
        var ln = Obj("LevelsNavigation", null, typeof(LevelsNavigation)).GetComponent<LevelsNavigation>();
        // The single EventSystem from SceneBasics serves both navigation scripts.
        ln.eventSystem = gnm.mainMenuEvents = es;
        ln.guiManager = gnm;
        ln.mouseCameraMovement = lcm;
        ln.backButton = back.gameObject;
        ln.shopButton = shop.gameObject;
        gnm.firstSelectedMainMenu = newGame.gameObject;
        // Level 1 is the first selection when the single-player map opens.
        gnm.firstSelectedSinglePlayer = lc.levels[0].gameObject;
        gnm.firstSelectedDifficulty = easy.gameObject;
        (gnm.newGameButton, gnm.shopButton, gnm.easyButton, gnm.hardButton, gnm.backButton) = (newGame, shop, easy, harder, back);

        // The shop: Baba, a match, a bean offer, the gold bean, and the upgrades (7 perks, 3 slots and the extra slot 4).
        var shopRoom = Obj("Shop");
        Obj("Baba", shopRoom, typeof(Animator), typeof(AudioSource), typeof(Baba));
        var match = Btn("Match", shopRoom, null, typeof(Animator), typeof(BoxCollider2D), typeof(MatchInShop));
        // The price is a ScriptableObject made at runtime; the match costs 5.
        match.GetComponent<MatchInShop>().shopPrice = ScriptableObject.CreateInstance<ShopPrice>();
        match.GetComponent<MatchInShop>().shopPrice.value = 5;
        match.onClick.AddListener(match.GetComponent<MatchInShop>().Buy);
        // GameObject.Find resolves the controller by name on the next line, which only works
        // because Persistent already made it as an active root object.
        var offer = Obj("BeansOffer", shopRoom, typeof(ChooseOffer)).GetComponent<ChooseOffer>();
        (offer.points, offer.cash, offer.pointsAndStarsCotroller) = (100, 0.99f, GameObject.Find("PointsAndStarsController"));
        gnm.goldBeanButton = Btn("GoldBean", shopRoom, null, typeof(GoldBeanInShop));
        gnm.matchButton = match;
        var upgrades = Obj("Upgrades", shopRoom, typeof(Animator));
        // Four slots; index 3 (Slot4) becomes the extra slot bought through the Lock button for
        // 30.
        var slots = new PerkSlot[4];
        for (int i = 0; i < 4; i++)
        {
            slots[i] = Obj("Slot" + (i + 1), upgrades, typeof(Animator), typeof(PerkSlot)).GetComponent<PerkSlot>();
            slots[i].slotNumber = i + 1;
            // Slots sit 30 apart on y −30: Slot3 (i = 2) is at x 60.
            slots[i].transform.localPosition = new Vector3(i * 30, -30);
        }
        var extra = slots[3];
        (extra.price, extra.keyTitle, extra.keyDescription) = (30, "slot_title", "slot_description");
        Btn("Lock", extra.gameObject, extra.ClickAndBuySlot);
        var un = Obj("UpgradesNavigation", upgrades, typeof(UpgradesNavigation)).GetComponent<UpgradesNavigation>();
        // Each tuple holds the perk key, the UpgradesNavigation field it fills, its upgrade value
        // and its default slot index. For example, "stun" fills slowTimePerk with value 5 in
        // slots[1], Slot2.
        var perks = new[] { ("dash", "dashPerk", 55f, 0), ("jump", "jumpPerk", 58f, 0), ("cooldown", "boosterTimePerk", 1.5f, 0),
            ("stun", "slowTimePerk", 5f, 1), ("slow", "slowAmountPerk", 2f, 1), ("lifes", "lifesPerk", 4f, 2), ("chance", "lifesRegenPerk", 1f, 2) }
            .Select(((string key, string field, float value, int slot) p, int i) =>
            {
                var perk = Btn("Perk_" + p.key, upgrades, null, typeof(AudioSource), typeof(Perk)).GetComponent<Perk>();
                (perk.perkName, perk.upgradeValue, perk.keyTitle, perk.keyDescription) = (p.key, p.value, "perk_" + p.key + "_title", "perk_" + p.key + "_description");
                (perk.defaultSlot, perk.additionalSlot, perk.slotAnim, perk.bonusSlotAnim) = (slots[p.slot], extra, slots[p.slot].GetComponent<Animator>(), extra.GetComponent<Animator>());
                // Both clip fields share one array holding a single null element.
                perk.shwooshClip = perk.applyClip = new AudioClip[1];
                // Perk places are 10 apart by index: "chance", the seventh entry (i = 6), sits at
                // x 60.
                perk.perkDefaultPosition = At("PerkPlace_" + p.key, i * 10, 0);
                perk.transform.position = perk.perkDefaultPosition.position;
                perk.GetComponent<Button>().onClick.AddListener(perk.BuyChoosePerk);
                // Reflection by the tuple's field name, so each name must be a public field of
                // UpgradesNavigation.
                typeof(UpgradesNavigation).GetField(p.field).SetValue(un, perk);
                return perk;
            }).ToArray();
        var uc = upgrades.AddComponent<UpgradesController>();    // after the perks, whose Awake it needs
        (uc.perks, uc.additionalSlot) = (perks, extra);
        // Each perk needs the back-reference to the controller created after it.
        foreach (var perk in perks) perk.upgradesController = uc;
        (un.perksButtons, un.guiManager) = (perks.Select(p => p.GetComponent<Button>()).ToArray(), gnm);
        gnm.perksButton = Btn("PerksButton", shopRoom, uc.ShowUpradePanel);

        // The characters room: a free one, one for green beans, one for 10 gold beans, one not in the demo.
        var room = Obj("DoodlersRoom");
        var dc = Obj("DoodlersController", room, typeof(DoodlersController)).GetComponent<DoodlersController>();
        // Field creates a child named "button" and stores either it or its component in dc.button.
        // Either way the DoodlersButton is then read from that child.
        var doodlerButton = Field(dc, "button", typeof(SpriteRenderer), typeof(DoodlersButton)).GetComponent<DoodlersButton>();
        (doodlerButton.chooseString, doodlerButton.buyString) = ("Choose", "Buy");
        // Each tuple is price, starsToUnlock, unlockedOnlyByStars, inDemo. Index 0 is free, index
        // 1 costs 50, index 2 needs 10 stars and opens only by stars, and index 3 costs 100 and is
        // not in the demo.
        var characters = new[] { (0, 0, true, true), (50, 1, false, true), (0, 10, true, true), (100, 1, false, false) };
        dc.doodler = new Doodler[characters.Length];
        dc.miniatures = new MiniatureController[characters.Length];
        for (int i = 0; i < characters.Length; i++)
        {
            var d = dc.doodler[i] = Obj("Doodler" + i, room, typeof(Doodler)).GetComponent<Doodler>();
            (d.skin, d.doodlerName) = (skins[i], skins[i].name);
            (d.price, d.starsToUnlock, d.unlockedOnlyByStars, d.inDemo) = characters[i];
            var m = dc.miniatures[i] = Btn("Miniature" + i, room, null, typeof(Animator), typeof(MiniatureController)).GetComponent<MiniatureController>();
            (m.doodler, m.doodlerController) = (d, dc);
            m.GetComponent<Button>().onClick.AddListener(m.SelectDoodler);
            var price = Ui("Price", m.gameObject);
            Ui("Image", price, typeof(Image));
            Ui("Text", price, typeof(Text));
            Ui("Text", Ui("PriceTag", d.gameObject), typeof(Text), typeof(Price)).GetComponent<Price>().doodler = d;    // the character's own tag
        }

        // Settings: panels, volume, video, form, languages, credits and the controls.
        var settings = Obj("Settings");
        var sc = Obj("SettingsController", settings, typeof(SettingsController)).GetComponent<SettingsController>();
        sc.cam = mmcc;
        // Five panels, each told the one SettingsController.
        foreach (var n in new[] { "Controls", "Audio", "Video", "Languages", "Credits" })
            Obj(n + "Panel", settings, typeof(Animator), typeof(AudioSource), typeof(PanelAnimationController)).GetComponent<PanelAnimationController>().settingsController = sc;
        // Its OnEnable sets the tabs when the controls panel opens: inactive until then (the host activates it).
        var controlsPage = Obj("ControlsPage", GameObject.Find("Settings/ControlsPanel"), typeof(ControlPanelKeySetup));
        var slider = Ui("MusicSlider", settings, typeof(Slider), typeof(SoundSliderController)).GetComponent<Slider>();
        slider.onValueChanged.AddListener(slider.GetComponent<SoundSliderController>().ChangeVolume);
        var fullScreen = Ui("FullScreenToggle", settings, typeof(Toggle)).GetComponent<Toggle>();
        var resolution = Obj("ResolutionManager", settings, typeof(ResolutionManager)).GetComponent<ResolutionManager>();
        fullScreen.onValueChanged.AddListener(resolution.SetFullscreen);
        Btn("NextResolutionButton", settings, resolution.NextResolution);
        Btn("PreviousResolutionButton", settings, resolution.PreviousResolution);
        var form = Ui("FormToggle", settings, typeof(Toggle), typeof(FormToggle));
        // The toggle's new value is discarded, so ToggleActivation runs on every change in either
        // direction.
        form.GetComponent<Toggle>().onValueChanged.AddListener(on => form.GetComponent<FormToggle>().ToggleActivation());
        var credits = Ui("Credits", settings, typeof(Credits)).GetComponent<Credits>();
        // The open button sits in the credits panel; the close button sits inside the Credits
        // object itself.
        Btn("OpenCreditsButton", GameObject.Find("Settings/CreditsPanel"), credits.OpenCreditsButton);
        Btn("CloseCreditsButton", credits.gameObject, credits.CloseCreditsButton);
        var languages = Obj("LanguageToggles", settings, typeof(ToggleGroup)).GetComponent<ToggleGroup>();
        foreach (var l in Enum.GetNames(typeof(LocalizationManager.Language)))
        {
            // All language toggles share one ToggleGroup, so turning one on turns the previous one
            // off.
            var toggle = Ui(l, languages.gameObject, typeof(Toggle)).GetComponent<Toggle>();
            toggle.group = languages;
            // Only the toggle turning on calls SetLanguage, so the one the group switches off does
            // not. The call goes through LocalizationManager.instance at click time, not through
            // the lm built here.
            toggle.onValueChanged.AddListener(on => { if (on) LocalizationManager.instance.SetLanguage(l); });
            // The field name is "toggle" plus the name with its first letter upper-cased, such as
            // toggleRussian, which is read again for the navigation manager below.
            typeof(LocalizationManager).GetField("toggle" + char.ToUpper(l[0]) + l.Substring(1)).SetValue(lm, toggle);
        }
        lm.languagePanelInformation = Ui("LanguageInformation", settings, typeof(Text), typeof(LocalizedText)).GetComponent<LocalizedText>();
        lm.languagePanelInformation.key = "language_information";
        var cm = Obj("ControlManager", settings, typeof(ControlManager)).GetComponent<ControlManager>();
        cm.keyboardPanel = Obj("KeyboardPanel", cm.gameObject);
        foreach (var k in new[] { "Jump", "FartyJump", "FartyDash", "SlowEnemy" })
        {
            var key = Btn(k, cm.keyboardPanel, null, typeof(ControllerButton));    // named as the key it binds
            Ui("Text", key.gameObject, typeof(Text));
            // foreach gives each pass its own key variable, so every listener changes its own key.
            key.onClick.AddListener(() => cm.ChangeKey(key.gameObject));
            // The field is the key name with its first letter lower-cased: "FartyJump" fills
            // fartyJump and "SlowEnemy" fills slowEnemy, read again below.
            typeof(ControlManager).GetField(char.ToLower(k[0]) + k.Substring(1)).SetValue(cm, key.gameObject);
        }
        cm.jumpButton = cm.jump.GetComponent<Button>();
        // The profile fields get one child holding Image and Button. The keyboard and pad fields
        // get a child with an Animator plus a "Button" child inside it, which is why those two are
        // later read with GetComponentInChildren.
        foreach (var (f, click) in new (string, UnityAction)[] { ("keyboardButton", cm.SwitchToKeyboard), ("padButton", cm.SwitchToPad),
            ("profile1Button", () => cm.ChangeProfile(1)), ("profile2Button", () => cm.ChangeProfile(2)) })
            (f.StartsWith("profile") ? Field(cm, f, typeof(Image), typeof(Button)) : Btn("Button", Field(cm, f, typeof(Animator)), null).gameObject)
                .GetComponent<Button>().onClick.AddListener(click);
        (gnm.keyboardButton, gnm.padButton) = (cm.keyboardButton.GetComponentInChildren<Button>(), cm.padButton.GetComponentInChildren<Button>());
        (gnm.profile1Button, gnm.profile2Button) = (cm.profile1Button.GetComponent<Button>(), cm.profile2Button.GetComponent<Button>());
        (gnm.slowEnemyButton, gnm.musicSlider, gnm.fullScreenToggle, gnm.russianToggle) = (cm.slowEnemy.GetComponent<Button>(), slider, fullScreen, lm.toggleRussian);

        MultiplayerRoom(mmcc);
        // Runs after the multiplayer room is built so that room's scripts get their gaps filled
        // too.
        FillInspector();
        // Deactivated only after FillInspector, since FindObjectsOfType skips inactive objects and
        // the page's fields would stay null.
        controlsPage.SetActive(false);
    }

    /// <summary>
    /// The win screen. WinController runs it; its count-up starts from the monster's animation event
    /// (LeftMonsterWinScene.StartWinController, on WinController.monster). GUIController, the older star summary,
    /// is built on the inactive object "StarsSummary": with both running the green beans would be paid twice.
    /// </summary>
    public static void Win()
    {
        // No skins here, so LoadSkin gets an empty array.
        Persistent();
        SceneBasics();
        foreach (var p in new[] { "Canvas/Points/GreenBeans/Text", "Canvas/Points/GoldBeans/Text", "Canvas/Points/MatchText",
            "Canvas/Points/GoldBeans/GoldBeanMaxText" }) Path(p, typeof(Text));
        Obj("FadeScreen", null, typeof(Animator), typeof(FadeScreen));
        var wc = Obj("WinController", null, typeof(WinController)).GetComponent<WinController>();
        wc.monster = Obj("LeftMonster", null, typeof(Animator), typeof(LeftMonsterWinScene)).GetComponent<Animator>();
        wc.greenBeansPoints = Path("Canvas/Points/GreenBeans", typeof(Animation)).GetComponent<Animation>();
        wc.goldBeansPoints = Path("Canvas/Points/GoldBeans", typeof(Animation)).GetComponent<Animation>();
        wc.winSounds = Obj("WinSounds", null, typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(WinSounds)).GetComponent<WinSounds>();
        // GetComponent<RectTransform> works because Ui creates every object with a RectTransform;
        // the bar is 400 by 40.
        Field(wc, "progressBar").GetComponent<RectTransform>().sizeDelta = new Vector2(400, 40);
        // Buttons go directly under Canvas, next to the Points tree.
        var menu = Btn("MenuButton", Path("Canvas"), null, typeof(BackToMenuButton));
        menu.onClick.AddListener(menu.GetComponent<BackToMenuButton>().BackToMenu);
        var replay = Btn("ReplayButton", Path("Canvas"), null, typeof(StartFromBeggining));
        replay.onClick.AddListener(replay.GetComponent<StartFromBeggining>().StartFromBeg);
        (wc.buttonsUI, wc.menuButton) = (new[] { menu, replay }, menu.gameObject);

        var gc = Obj("StarsSummary", Path("Canvas"), typeof(GUIController)).GetComponent<GUIController>();
        gc.pointsAndStarsCotroller = GameObject.Find("PointsAndStarsController");
        // Short aliases for the component lists below.
        Type A = typeof(Animation), S = typeof(AudioSource);
        // Each star child holds its field's component, an Animation and two AudioSources.
        foreach (var star in new[] { "star1", "star2", "star3" }) Field(gc, star, A, S, S);
        Field(gc, "boxBonusSummaryGUI", A, S); Field(gc, "pointsSummaryGUI", A, S, S); Field(gc, "nextButton", A, S, typeof(Animator));
        Field(gc, "replayButton", A, S); Field(gc, "menuButton", A, S); Field(gc, "arrow1", A); Field(gc, "flash", A, S);
        FillInspector();
        // Switched off after FillInspector has filled its remaining fields, for the same reason as
        // the controls page in MainMenu.
        gc.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each of these scenes holds only the persistent objects and one root carrying its scene
    /// script(s), then fills the gaps.
    /// </summary>
    static void EndGameScene() { Persistent(); Obj("EndGameAnimation", null, typeof(EndGameAnimation)); FillInspector(); }
    static void CreditsScene() { Persistent(); Obj("Credits", null, typeof(CreditsController), typeof(BackButtonCredits), typeof(CreditsCamera)); FillInspector(); }
    static void GameCompletedScene() { Persistent(); Obj("GameCompleted", null, typeof(GameCompletedController)); FillInspector(); }

    /// <summary>What MainMenu and Win both hold: EventSystem, HUD front, input handling and the pause (not allowed in menus).</summary>
    static EventSystem SceneBasics()
    {
        // Returned for MainMenu's navigation wiring; Win ignores it.
        var es = Obj("EventSystem", null, typeof(EventSystem), typeof(StandaloneInputModule)).GetComponent<EventSystem>();
        Obj("InGameGUI", null, typeof(InGameGUI));
        Obj("InputHandler", null, typeof(InputHandler));
        Obj("InputNotification", null, typeof(Animator), typeof(InputNotification));
        Obj("TimeControl", null, typeof(Animator), typeof(PauseGame)).GetComponent<PauseGame>().pauseAllowed = false;
        return es;
    }

    /// <summary>
    /// Makes a root object at (x, y) with z 0 and returns its Transform, for fields typed
    /// Transform.
    /// </summary>
    static Transform At(string name, float x, float y)
    {
        var t = Obj(name).transform;
        t.position = new Vector3(x, y);
        return t;
    }

    /// <summary>
    /// Every object starts with a RectTransform. SetParent with worldPositionStays false keeps the
    /// local values as created, and a null parent leaves the object at the root. Components are
    /// added in the given order, one per entry, duplicates included.
    /// </summary>
    static GameObject Ui(string name, GameObject parent, params Type[] types)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform, false);
        foreach (var t in types) go.AddComponent(t);
        return go;
    }

    static Button Btn(string name, GameObject parent, UnityAction click, params Type[] types)
    {
        // Image and Button come first, then the caller's types. A null click adds no listener, for
        // handlers that live on one of those later components.
        var button = Ui(name, parent, new[] { typeof(Image), typeof(Button) }.Concat(types).ToArray()).GetComponent<Button>();
        if (click != null) button.onClick.AddListener(click);
        return button;
    }

    /// <summary>Makes a child named after <paramref name="field"/> holding the field's component (and <paramref name="more"/>), and sets the field.</summary>
    static GameObject Field(Component c, string field, params Type[] more)
    {
        // The field must exist under AnyField; an unknown name returns null and the next line
        // throws.
        var f = c.GetType().GetField(field, AnyField);
        bool isObject = f.FieldType == typeof(GameObject);
        // For a GameObject field the child only gets the extra types. Otherwise the field's own
        // type is added first: Field(gc, "star1", A, S, S) gives star1 that type, an Animation and
        // two AudioSources.
        var go = Ui(field, c.gameObject, isObject ? more : more.Prepend(f.FieldType).ToArray());
        f.SetValue(c, isObject ? go : (object)go.GetComponent(f.FieldType));
        return go;
    }

    /// <summary>
    /// What the inspector leaves in the game scripts' serialized fields: unset strings and arrays are empty, and each unset
    /// GameObject or engine component reference gets a blank placeholder child named after the field.
    /// </summary>
    static void FillInspector()
    {
        // Only MonoBehaviours from the game's own assembly, the one holding Saver, and only active
        // ones. The loop walks each class level up to MonoBehaviour, because DeclaredOnly hides
        // base-class private fields otherwise.
        foreach (var mb in Object.FindObjectsOfType<MonoBehaviour>().Where(m => m.GetType().Assembly == typeof(Saver).Assembly))
            for (var t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(AnyField | BindingFlags.DeclaredOnly))
                {
                    var ft = f.FieldType;
                    // Fields the inspector would not serialize, readonly ones, hidden ones and any
                    // already holding a reference are skipped. Value-type fields box to non-null,
                    // so they are always skipped.
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsInitOnly || f.IsDefined(typeof(HideInInspector)) || !ReferenceEquals(f.GetValue(mb), null))
                        continue;
                    if (ft == typeof(string)) f.SetValue(mb, "");
                    else if (ft.IsArray) f.SetValue(mb, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft == typeof(GameObject) || ft.Assembly == typeof(Component).Assembly && typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract
                        && (!typeof(UIBehaviour).IsAssignableFrom(ft) || typeof(Selectable).IsAssignableFrom(ft) || typeof(Graphic).IsAssignableFrom(ft)))
                        Field(mb, f.Name);    // not an EventSystem: a second one would become EventSystem.current
                }
    }
}
