using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Steam = Steamworks.SteamUserStats;

/// <summary>J8 level hazards, J22 Steam stats, J23 analytics, J26 ambience. Hazards are built at y 100, clear of the run,
/// and met through their trigger handlers with the runner's collider.</summary>
public class HazardAndServiceTests
{
    // Level "1" started as the player does (tutorial done): the map, the level, the easy button; run until the intro
    // hands the runner over.
    static PlayerAbilities PlayLevel1(int matches = 0)
    {
        TestGame.Start();
        GameControler.Instance.tutorial = false;
        Saver.Instance.matches = matches;
        GameObject.Find("CanvasOnScreen/MainButtons/NewGameButton").GetComponent<Button>().onClick.Invoke();
        Engine.Run(60);
        LevelController.Instance.levels[0].GetComponent<Button>().onClick.Invoke();
        Engine.Run(30);
        GameObject.Find("DifficultyPanel/EasyButton").GetComponent<Button>().onClick.Invoke();
        return Started();
    }

    static PlayerAbilities Started()
    {
        Assert.True(Engine.RunUntil(() => NewController.Instance && NewController.Instance.enabled, 400));
        return PlayerAbilities.Instance;
    }

    // The runner reaches the finish; the Win scene's monster starts the count-up (its animation event), which ends
    // with the achievements check and the buttons (the run counters are cleared then).
    static void WinAndCount()
    {
        Touch(GameObject.Find("Finish").GetComponent<Win>());
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Win", 400));
        GameObject.Find("LeftMonster").SendMessage("StartWinController");
        Assert.True(Engine.RunUntil(() => !SteamAchivements.Instance.endOfRun, 900));
    }

    static void Die()
    {
        Touch(GameObject.Find("Enemy/Mouth").GetComponent<Death>());
        Engine.RunSeconds(1.6f);
        Assert.True(InputHandler.Instance.loose);
    }

    static void LoseScreenButton(int i) => UnityEngine.Object.FindObjectOfType<LooseMonsters>().buttons[i].onClick.Invoke();

    static GameObject Make(string name, GameObject parent, float x, params Type[] types)
    {
        var g = Scenes.Obj(name, parent, types);
        g.transform.position = new Vector3(x, 100f, 0f);
        return g;
    }

    static T Add<T>(string name, GameObject parent, float x, params Type[] more) where T : Component
        => Make(name, parent, x, more.Append(typeof(T)).ToArray()).GetComponent<T>();

    static GameObject Prefab(string name, params Type[] types) => Engine.Prefab(Make(name, null, 0f, types));

    // The engine's trigger calls with the runner's collider.
    static void Touch(Component c) => c.SendMessage("OnTriggerEnter2D", PlayerAbilities.Instance.GetComponent<Collider2D>());
    static void Leave(Component c) => c.SendMessage("OnTriggerExit2D", PlayerAbilities.Instance.GetComponent<Collider2D>());

    static Animator Anim(Component c) => c.GetComponent<Animator>();
    static bool Within(float v, float min, float max) => v >= min && v <= max;

    static NewSpikerHurt Spiker(float x)
    {
        var spiker = Add<NewSpiker>("Spiker", null, x, typeof(Animator), typeof(CircleCollider2D));
        spiker.eyes = spiker.mouths = new GameObject[0];
        var hurt = Add<NewSpikerHurt>("Hurt", spiker.gameObject, x, typeof(BoxCollider2D));
        hurt.spiker = spiker;
        return hurt;
    }

    static TNT Tnt(float x, bool instantKill)
    {
        var tnt = Add<TNT>("TNT", null, x, typeof(BoxCollider2D));
        (tnt.explosion, tnt.tnt, tnt.instantKill) = (Prefab("Explosion", typeof(CircleCollider2D), typeof(TntExplosion)), tnt.gameObject, instantKill);
        return tnt;
    }

    [Fact]
    public void J08_LevelHazards()
    {
        var runner = PlayLevel1();
        GameObject prop = null, hole = null;
        ActivateObjectsTrigger propTrigger = null;
        FallingSopel sopel = null;
        NewSpikerHurt spikes = null;
        TNT tnt = null;
        Rigidbody2D caravan = null;
        Engine.Build(() =>
        {
            caravan = Add<Rigidbody2D>("Caravan", null, 200f, typeof(Animator), typeof(Caravan_second));
            caravan.velocity = new Vector2(20f, 0f);    // its old speed
            prop = Make("Prop", null, 45f);
            propTrigger = Add<ActivateObjectsTrigger>("PropTrigger", null, 40f);
            propTrigger.objetsToTurnOn = prop;
            sopel = Add<FallingSopel>("Sopel", null, 42f, typeof(BoxCollider2D));
            sopel.rbody = new[] { Add<Rigidbody2D>("Icicle", sopel.gameObject, 42f) };
            spikes = Spiker(50f);
            tnt = Tnt(55f, false);
            hole = Make("Hole", null, 100f, typeof(AudioSource));
            Make("Smoke", hole, 100f, typeof(ParticleSystem));
            var pull = Add<PullingHole>("Pull", hole, 100f, typeof(BoxCollider2D));
            (pull.pullInPoint, pull.endSound) = (Make("Point", hole, 100f).transform, new[] { new AudioClip() });
        });
        Engine.Frame();
        Assert.False(prop.activeSelf);
        Assert.Equal(RigidbodyType2D.Static, sopel.rbody[0].bodyType);

        // Props: the trigger turns its objects on; the icicles drop (a 60 % chance on each pass).
        Touch(propTrigger);
        Assert.True(prop.activeSelf);
        for (int i = 0; i < 30 && sopel.rbody[0].bodyType == RigidbodyType2D.Static; i++) Touch(sopel);
        Assert.Equal(RigidbodyType2D.Dynamic, sopel.rbody[0].bodyType);

        // Hurt and slowed by the spiker, which plays its hit.
        Touch(spikes);
        Assert.True(runner.hurt && runner.anim.GetBool("sad"));
        Assert.Equal(runner.hurtSpeed, runner.playerSpeedX);
        Assert.Contains("Hit", Anim(spikes.spiker).TriggersSet);

        // Pushed back by the TNT's blast.
        Touch(tnt);
        Engine.Frame();
        Touch(UnityEngine.Object.FindObjectOfType<TntExplosion>());
        Assert.Equal(new Vector2(-37.5f, 25f), runner.rigidbody2d.velocity);

        // Killed by the hole: pulled in for a second, frozen and hidden, then the lose screen.
        float x = runner.transform.position.x;
        Touch(hole.GetComponentInChildren<PullingHole>());
        Assert.True(runner.dead);
        Assert.True(hole.GetComponent<AudioSource>().isPlaying);
        Engine.RunSeconds(1.2f);
        // Near the point, not onto it: the blast's push still drifts him (the stand-in has no gravity).
        Assert.True(x < 40f && Vector2.Distance(new Vector2(100f, 100f), runner.transform.position) < 10f);
        Assert.True(runner.rigidbody2d.bodyType == RigidbodyType2D.Static && !runner.body.activeSelf);
        Assert.True(InputHandler.Instance.loose);
        Assert.Equal(0f, caravan.velocity.x);    // a caravan too far ahead waits for the runner
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Hazards_HurtOnceAtATimeThenRecover()
    {
        var runner = PlayLevel1(1);
        NewSpikerHurt spikes = null;
        Tumbleweed weed = null;
        CowboyTrigger trigger = null;
        Engine.Build(() =>
        {
            spikes = Spiker(80f);
            weed = Add<Tumbleweed>("Tumbleweed", null, 85f, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(HurtScript));
            weed.tumbleweedParticle = Prefab("WeedBits");
            var cowboy = Add<Cowboy>("Cowboy", null, 95f, typeof(Animator));
            (cowboy.bullet, cowboy.barell) = (Prefab("Bullet", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(CowboyBullet)), Make("Barrel", cowboy.gameObject, 94f).transform);
            cowboy.bullet.GetComponent<CowboyBullet>().hitParticles = Prefab("Sparks");
            trigger = Add<CowboyTrigger>("CowboyTrigger", null, 90f, typeof(BoxCollider2D));
            trigger.cowboy = cowboy;
        });
        Engine.Frame();

        // Two contacts at once and a tumbleweed while hurt count one hit.
        Touch(spikes);
        Touch(spikes);
        Touch(weed);
        Engine.Frame();
        Assert.True(runner.hurt);
        Assert.Equal(1, SteamAchivements.Instance.numberOfHitsInRun);
        Assert.False(weed);
        Assert.NotNull(GameObject.Find("WeedBits(Clone)"));

        // The slowdown ends and the speed climbs back to the maximum; a Shit stuck on him meanwhile stops that climb.
        Assert.True(Engine.RunUntil(() => !runner.hurt, 120));
        Assert.True(Engine.RunUntil(() => runner.playerSpeedX > runner.hurtSpeed, 120));
        Shit blob = null;
        Enemy.Instance.stopped = true;                                    // the hits below outlast the run: no catch, no finish
        GameObject.Find("Finish").SetActive(false);
        Engine.Build(() => blob = Add<Shit>("Shit", null, 82f, typeof(Animator)));
        blob.Hit();
        Engine.RunSeconds(0.5f);
        Assert.Equal(runner.hurtSpeed - 3f, runner.playerSpeedX);
        Assert.True(Engine.RunUntil(() => runner.playerSpeedX >= runner.playerSpeedMax, 300));
        Assert.False(runner.anim.GetBool("sad") || runner.hurt);

        // A bomb hit during a bomb's slowdown lengthens that slowdown only, not a later one.
        runner.BombHurt();
        runner.BombHurt();
        Assert.True(Engine.RunUntil(() => runner.playerSpeedX >= runner.playerSpeedMax, 300));
        runner.BombHurt();
        Engine.RunSeconds(1.2f);
        Assert.True(runner.playerSpeedX > runner.hurtSpeed);

        // The cowboy starts once, however often the runner enters; his bullet hurts again.
        Touch(trigger);
        Touch(trigger);
        Engine.Frame();
        var bullet = Assert.Single(UnityEngine.Object.FindObjectsOfType<CowboyBullet>());
        Assert.Equal(new Vector2(-15f, 0f), bullet.GetComponent<Rigidbody2D>().velocity);
        Touch(bullet);
        Engine.Frame();
        Assert.True(runner.hurt && !runner.dead);
        Assert.Equal(2, SteamAchivements.Instance.numberOfHitsInRun);
        Assert.False(bullet);

        // A trap pins the runner; a power jump ends the hurt and frees him.
        Engine.RunSeconds(0.2f);
        runner.Trap();
        BoostersController.Instance.UsePowerJump();
        Engine.RunSeconds(1f);
        Assert.Equal(RigidbodyType2D.Dynamic, runner.rigidbody2d.bodyType);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Hazards_FishKillOnlyARunnerThatStays()
    {
        var runner = PlayLevel1();
        ElectricFish shocker = null;
        EatingFish eater = null;
        EatingFishAttackTrigger jaws = null;
        Engine.Build(() =>
        {
            var group = Add<ElectricFishParameter>("ElectricFishes", null, 80f);
            group.maxStayTime = 0.5f;
            shocker = Add<ElectricFish>("Fish", group.gameObject, 80f, typeof(Animator), typeof(AudioSource), typeof(AudioSource));
            shocker.clips = shocker.clipsShock = shocker.clipsVoice = new[] { new AudioClip() };
            Add<ElectricFishCollider>("Area", shocker.gameObject, 80f, typeof(BoxCollider2D));
            eater = Add<EatingFish>("EatingFish", null, 90f, typeof(Animator), typeof(Rigidbody2D));
            var body = Make("Body", eater.gameObject, 90f, typeof(ParticleSystem));
            jaws = Add<EatingFishAttackTrigger>("AttackTrigger", body, 90f, typeof(BoxCollider2D));
            jaws.fish = eater;
            Make("JawCollider", Make("Jaw", body, 90f), 90f);
            eater.stop = Make("Stop", null, 70f).transform;
        });
        Engine.Frame();

        // The eating fish lunges and bites (animation events), but the runner is out of its jaws when they close.
        eater.StartMoving();
        Touch(jaws);
        Assert.Contains("eat", Anim(eater).TriggersSet);
        Leave(jaws);
        eater.KillPlayer();
        Assert.True(!runner.dead && Anim(eater).GetBool("playerEaten"));

        // The electric fish charges while the runner stays and calms down when he leaves in time.
        var area = shocker.GetComponentInChildren<ElectricFishCollider>();
        Touch(area);
        Engine.RunSeconds(0.3f);
        Leave(area);
        Engine.RunSeconds(0.6f);
        Assert.False(runner.dead);
        Assert.True(Anim(shocker).GetFloat("Activity") < 0.1f);

        // Staying past maxStayTime: shocked and killed; the lose screen follows.
        Touch(area);
        Engine.RunSeconds(0.6f);
        Assert.True(runner.dead && Anim(shocker).TriggersSet.Contains("Shock") && !runner.GetComponent<NewController>());
        Engine.RunSeconds(1.6f);
        Assert.True(InputHandler.Instance.loose);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Hazards_PushRules()
    {
        var runner = PlayLevel1();
        Purchawa mushroom = null, poisonous = null;
        PurchawaTrigger spiky = null;
        PugTrigger pug = null;
        Dynamite dynamite = null;
        GameObject crate = null;
        TNT tnt = null;
        Engine.Build(() =>
        {
            mushroom = Add<Purchawa>("Purchawa", null, 80f);
            Make("PurchawaTop", mushroom.gameObject, 80f, typeof(Animator));
            Add<PurchawaTrigger>("Trigger", mushroom.gameObject, 80f, typeof(BoxCollider2D));
            poisonous = Add<Purchawa>("Purchawa", null, 85f);
            poisonous.deadly = true;
            Make("HitParticles", Make("PurchawaTopHit", Make("PurchawaTop", poisonous.gameObject, 85f, typeof(Animator)), 85f, typeof(SpriteRenderer)), 85f);
            Add<PurchawaTrigger>("Trigger", poisonous.gameObject, 85f, typeof(BoxCollider2D));
            spiky = Add<PurchawaTrigger>("Trigger", Add<Purchawa>("Purchawa", null, 82f).gameObject, 82f, typeof(BoxCollider2D));
            spiky.tag = "Spikes";
            var run = Add<PugRunning>("PugRunning", null, 90f, typeof(Animator));
            (run.anim, run.cameraPosition, run.yellowSnow) = (Anim(run), run.transform, Make("YellowSnow", null, 90f));
            Make("Pug", run.gameObject, 90f);
            pug = run.pugTrigger = Add<PugTrigger>("PugTrigger", null, 88f, typeof(BoxCollider2D));
            (pug.pug, pug.canvas, pug.playerBlock) = (run, GameObject.Find("Canvas").GetComponent<Canvas>(), Make("PlayerBlock", null, 88f));
            dynamite = Add<Dynamite>("Dynamite", null, 100f, typeof(Rigidbody2D), typeof(BoxCollider2D));
            dynamite.explosion = Prefab("Blast", typeof(CircleCollider2D), typeof(TntExplosion));
            var blast = dynamite.explosion.GetComponent<TntExplosion>();
            (blast.cratesParticles, blast.cratesSound) = (Prefab("Splinters"), Prefab("CrashSound"));
            crate = Make("Crate", null, 101.5f, typeof(Rigidbody2D), typeof(BoxCollider2D));
            crate.tag = "Ground";
            tnt = Tnt(98f, true);
        });
        Engine.Frame();

        // A mushroom bounces a falling runner only; a rising one passes through.
        var bounce = mushroom.GetComponentInChildren<PurchawaTrigger>();
        runner.rigidbody2d.velocity = new Vector2(12f, 5f);
        Touch(bounce);
        Assert.Equal(new Vector2(12f, 5f), runner.rigidbody2d.velocity);
        runner.rigidbody2d.velocity = new Vector2(12f, -5f);
        Touch(bounce);
        Assert.Equal(new Vector2(12f, 40f), runner.rigidbody2d.velocity);
        Assert.Contains("Jump", mushroom.GetComponentInChildren<Animator>().TriggersSet);
        runner.rigidbody2d.velocity = new Vector2(12f, -5f);
        Touch(spiky);                                                      // a Spikes-tagged one, with no top to animate
        Assert.Equal(new Vector2(12f, 40f), runner.rigidbody2d.velocity);
        Assert.False(NewController.Instance.enabled);
        Engine.RunSeconds(0.2f);
        Assert.True(NewController.Instance.enabled);

        // A poisonous mushroom bursts once its hit collider is switched off.
        poisonous.transform.Find("Trigger").GetComponent<BoxCollider2D>().enabled = false;
        Engine.Frame();
        Assert.Contains("Hit", poisonous.GetComponentInChildren<Animator>().TriggersSet);
        Assert.True(poisonous.transform.Find("PurchawaTop/PurchawaTopHit/HitParticles").gameObject.activeSelf);
        Assert.Null(poisonous.transform.Find("Trigger"));

        // The pug's cutscene holds the runner until Escape skips it.
        Touch(pug);
        Assert.False(NewController.Instance.enabled);
        TestGame.Tap(KeyCode.Escape);
        Assert.True(NewController.Instance.enabled && !PauseGame.Instance.gamePaused);

        // Dynamite: its blast breaks the crate and sets off the TNT beside it, whose blast pushes and kills.
        dynamite.Explode();
        Engine.Run(2);
        Assert.False(dynamite || crate || tnt);
        Assert.NotNull(GameObject.Find("Splinters(Clone)"));
        Touch(UnityEngine.Object.FindObjectsOfType<TntExplosion>().First(e => e.instantKill));
        Assert.Equal(new Vector2(-37.5f, 25f), runner.rigidbody2d.velocity);
        Assert.True(runner.dead);
        Engine.Frame();
        TestGame.Tap(KeyCode.Escape);                                      // the cutscene is over: nothing to skip
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J22_SteamStats()
    {
        PlayLevel1();
        Die();
        Assert.Equal(1, Steam.IntStats["NumberOfDeaths"]);
        Assert.Empty(Steam.Achievements);    // no run has ended yet

        // The retry starts a new run: won without hit, death or match, every bean taken, on easy.
        LoseScreenButton(0);
        Started();
        WinAndCount();
        Assert.Equal(new[] { "ACH_ALL_BEANS_IN_LEVEL", "ACH_NO_DEATHS", "ACH_NO_HITS", "ACH_NO_MATCHES" }, Steam.Achievements.Keys.OrderBy(k => k));
        Assert.Equal(3, Steam.IntStats["totalGreenBeansCollected"]);
        Assert.Equal(Saver.Instance.goldBeans, Steam.IntStats["totalGoldBeansCollected"]);
        Assert.Equal(1, Steam.IntStats["NumberOfDeaths"]);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Steam_NothingSentWithoutSteam()
    {
        int stores = Steam.StoreCount;
        Environment.SetEnvironmentVariable("STEAM_RUNNING", "0");
        try
        {
            PlayLevel1(matches: 3);
            BoostersController.Instance.UsePowerJump();
            Die();
        }
        finally { Environment.SetEnvironmentVariable("STEAM_RUNNING", null); }
        Assert.Equal(1, SteamAchivements.Instance.numberOfDeathsInRun);    // counted by the game, not sent
        Assert.True(Steam.IntStats.Count + Steam.Achievements.Count == 0 && Steam.StoreCount == stores);
        Assert.Empty(Engine.Exceptions);
    }

    static IDictionary<string, object> Sent(string name) => AnalyticsEvent.Sent.Last(e => e.Key == name).Value;

    [Fact]
    public void J23_Analytics()
    {
        PlayLevel1();
        Assert.Equal("1", Sent("level_start")["level_name"]);
        Assert.True(Engine.RunUntil(() => GameControler.Instance.analyticsCheckpoint == 2, 300));    // the level's second marker
        Die();
        Assert.Equal(2, Sent("level_fail")["level progression"]);
        Assert.Equal("1", Sent("level_fail")["level_name"]);
        Assert.Equal(2, Sent("level_1_fails")["level progression"]);

        // Leaving from the lose screen reports the quit with the deaths.
        LoseScreenButton(2);
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "MainMenu", 120));
        Assert.Equal(1, Sent("level_quit")["deaths"]);
        Assert.Equal(new[] { "level_start", "level_1_fails", "level_fail", "level_quit" }, AnalyticsEvent.Sent.Select(e => e.Key));
        Assert.Empty(Engine.Exceptions);
    }

    // A retried run with a hit and a match: the analytics count the death before the retry and the match; Steam's run
    // counters start again at the retry, so the hit and the match cost their achievements but the death does not.
    [Fact]
    public void Services_RetriedRunWithHitAndMatch()
    {
        PlayLevel1(matches: 3);
        Die();
        LoseScreenButton(0);    // play again
        Started();
        Assert.Equal(2, AnalyticsEvent.Sent.Count(e => e.Key == "level_start"));
        NewSpikerHurt spikes = null;
        Engine.Build(() => spikes = Spiker(80f));
        Engine.Frame();
        Touch(spikes);
        BoostersController.Instance.UsePowerJump();
        Assert.Equal(1, Steam.IntStats["NumberOfBoosterActivation"]);
        Assert.Empty(Steam.Achievements);    // checked at the match, but the run has not ended
        WinAndCount();
        var done = Sent("level_complete");
        Assert.Equal(new object[] { 3, 1f, 1, 1 }, new[] { "green beans collected", "green beans collected percent", "matches used", "deaths" }.Select(k => done[k]));
        Assert.Equal(done.Count - 1, Sent("level_1_win").Count);
        Assert.Equal(new[] { "ACH_ALL_BEANS_IN_LEVEL", "ACH_NO_DEATHS" }, Steam.Achievements.Keys.OrderBy(k => k));

        // The counts start again after the win: quitting from the win screen reports no deaths.
        GameObject.Find("Canvas/MenuButton").GetComponent<Button>().onClick.Invoke();
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "MainMenu", 120));
        Assert.Equal(0, Sent("level_quit")["deaths"]);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J26_Ambience()
    {
        TestGame.Start();
        var clips = new[] { new AudioClip { name = "a", length = 1f }, new AudioClip { name = "b", length = 2f } };
        AnimatedMonster3Menu angry = null;
        AnimatedMonster4Menu hider = null;
        AnimatedMonster5Menu grump = null;
        AnimatedMonster10Menu dog = null;
        Cloud cloud = null;
        RandomSound birds = null;
        GutWorm worm = null;
        Water water = null;
        GameObject weed = null, surface = null, grass = null;
        Engine.Build(() =>
        {
            Type A = typeof(Animator), S = typeof(AudioSource);
            angry = Add<AnimatedMonster3Menu>("Monster3", null, 0f, A, S);
            (angry.forceStart, angry.footstepClips, angry.angryClip) = (true, clips, clips[1]);
            hider = Add<AnimatedMonster4Menu>("Monster4", null, 0f, A, S);
            grump = Add<AnimatedMonster5Menu>("Monster5", null, 0f, A, S);
            dog = Add<AnimatedMonster10Menu>("Monster10", null, 0f, A, S);
            cloud = Add<Cloud>("Cloud", null, 0f, typeof(SpriteRenderer));
            cloud.cloudsSprites = new[] { new Sprite(), new Sprite() };
            cloud.cloud2Colors = cloud.cloud1Colors = cloud.cloudM1Colors = new[] { Color.gray };
            birds = Add<RandomSound>("Birds", null, 0f, S);
            (birds.clips, birds.playWithRandomBreaks, birds.volumeMin, birds.volumeMax) = (clips, true, 0.2f, 0.5f);
            worm = Add<GutWorm>("GutWorm", null, 0f, A, S);
            worm.clips = clips;
            weed = Make("Seaweed", null, 0f, typeof(MeshFilter), typeof(Wodorosty));
            weed.GetComponent<MeshFilter>().sharedMesh.vertices = Enumerable.Range(0, 121).Select(i => new Vector3(i % 11, i / 11, 0f)).ToArray();
            water = Add<Water>("Water", null, 0f, typeof(BoxCollider2D));
            (water.land, water.activeOnStart) = (Make("Land", null, 0f, typeof(BoxCollider2D)), true);
            water.land.GetComponent<BoxCollider2D>().enabled = false;
            surface = Make("WaterSurface", null, 0f, typeof(MeshRenderer), typeof(WaterWavyShaderController), typeof(WaterDisplacementController));
            grass = Make("Grass", null, 0f, typeof(SpriteRenderer), typeof(WavySprite), typeof(WavySpriteRandom));
        });
        Engine.Frame();
        var wave = weed.GetComponent<MeshFilter>().mesh.vertices;
        Engine.RunSeconds(15f);

        // Creatures on their timers: the dog barks, the hider shows; the forced one waits for its event.
        Assert.Contains("Bark", Anim(dog).TriggersSet);
        Assert.True(dog.GetComponent<AudioSource>().isPlaying && Within(dog.GetComponent<AudioSource>().pitch, 0.9f, 1.1f));
        Assert.True(Anim(hider).GetBool("Show"));
        Assert.False(Anim(angry).GetBool("Up"));
        angry.ForceStart();
        Assert.True(Anim(angry).GetBool("Up"));
        angry.PlayFootstepSound();    // a forced creature makes no footsteps
        Assert.False(angry.GetComponent<AudioSource>().isPlaying);
        angry.PlayAngrySound();
        Assert.Same(clips[1], angry.GetComponent<AudioSource>().clip);

        // Hovering: ignored while hidden, then it growls or hides them.
        grump.SendMessage("OnMouseOver");
        Assert.False(Anim(grump).GetBool("Grrr"));
        grump.IsNotHidden();
        grump.SendMessage("OnMouseOver");
        Assert.True(Anim(grump).GetBool("Grrr"));
        hider.IsNotHidden();
        hider.SendMessage("OnMouseOver");
        Assert.True(Engine.RunUntil(() => !Anim(hider).GetBool("Show"), 40));

        // Dressing: the cloud's look, the sounds, the seaweed's waves, the water and the shader values.
        var sprite = cloud.GetComponent<SpriteRenderer>();
        Assert.Contains(sprite.sprite, cloud.cloudsSprites);
        Assert.Contains(sprite.sortingLayerName, new[] { "MidLayer-2", "MidLayer-1", "BeforeEnemy" });
        Assert.Equal(Color.gray, sprite.color);
        var birdsAudio = birds.GetComponent<AudioSource>();
        Assert.True(birdsAudio.isPlaying && Within(birdsAudio.volume, 0.2f, 0.5f) && Within(birdsAudio.pitch, 0.85f, 1.15f));
        for (int i = 0; i < 50; i++) worm.PlaySound();                     // the worm's animation event, played over and over
        Assert.True(Within(worm.GetComponent<AudioSource>().volume, 0.25f, 0.4f));
        var now = weed.GetComponent<MeshFilter>().mesh.vertices;
        Assert.True(now.Take(7).All(v => v.z == 0f) && Within(now[120].z, -10f, -2f));
        Assert.NotEqual(wave[60].z, now[60].z);
        water.TurnOffWater();
        Assert.False(water.GetComponent<BoxCollider2D>().enabled);
        Engine.RunSeconds(0.3f);
        Assert.True(water.land.GetComponent<BoxCollider2D>().enabled);
        var m = surface.GetComponent<MeshRenderer>().material;
        Assert.Equal(new[] { 1f, 0.5f, 0.1f }, new[] { m.GetFloat("_WaveSizeX"), m.GetFloat("_WaveSpeed"), m.GetFloat("_Magnitude") });
        Assert.True(Within(grass.GetComponent<SpriteRenderer>().material.GetFloat("_WaveFrequency"), 0.3f, 0.5f));
        MainMenuCameraController.Instance.PlayWindSound();                         // the menu camera's animation event
        var wind = GameObject.Find("WindSound").GetComponent<AudioSource>();
        Assert.True(wind.isPlaying && wind.clip && Within(wind.pitch, 0.8f, 1.2f));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Ambience_DressingFollowsTheRunner()
    {
        var runner = PlayLevel1();
        SmartTurnOff tree = null;
        RandomSound stream = null, brook = null;
        Engine.Build(() =>
        {
            tree = Add<SmartTurnOff>("Tree", null, 0f);
            (tree.objectsToTurnOn, tree.objectName) = (new GameObject[0], "");
            Make("Leaves", tree.gameObject, 0f);
            stream = Add<RandomSound>("Stream", null, 0f, typeof(AudioSource));
            (stream.clips, stream.smartTurnOn) = (new[] { new AudioClip { length = 3f } }, true);
            brook = Add<RandomSound>("Brook", null, 0f, typeof(AudioSource));
            (brook.clips, brook.smartTurnOn, brook.playWithRandomBreaks, brook.breakTimeMax) = (new[] { new AudioClip { length = 0.1f } }, true, true, 0f);
        });
        var leaves = tree.transform.GetChild(0).gameObject;
        var audio = stream.GetComponent<AudioSource>();
        void Ahead(float treeX, float streamX)
        {
            tree.transform.position = new Vector3(runner.transform.position.x + treeX, 100f, 0f);
            stream.transform.position = brook.transform.position = new Vector3(runner.transform.position.x + streamX, 100f, 0f);
            Engine.Frame();
        }
        Ahead(100f, 50f);    // far ahead: hidden and silent
        Assert.False(leaves.activeSelf || audio.isPlaying);
        Ahead(30f, 10f);     // near: shown and playing
        Assert.True(leaves.activeSelf && audio.isPlaying && brook.GetComponent<AudioSource>().isPlaying);
        Ahead(-30f, -40f);   // passed: the tree's parts are removed, the sound stops
        Engine.Frame();
        Assert.False(leaves);
        Assert.Null(tree.GetComponent<SmartTurnOff>());
        Assert.False(audio.isPlaying);
        Ahead(-30f, 10f);    // and does not start again, nor after a break
        Engine.RunSeconds(0.3f);
        Assert.False(audio.isPlaying || brook.GetComponent<AudioSource>().isPlaying);
        Assert.Empty(Engine.Exceptions);
    }
}
