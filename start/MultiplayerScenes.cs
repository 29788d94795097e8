/*
 * Adds the multiplayer pieces to the scene builder. MultiplayerRoom is called by MainMenu before
 * its FillInspector, so the room's scripts are covered by that pass. MultiplayerLevel builds a
 * networked level whose shark, thrown match and runner are made into prefabs, with the runner
 * registered as a resource. Practice extends Level() with test projectile prefabs and four
 * computer runners, and gives all five shooters the same weapon set. Every runner, networked or
 * computer, gets its body from Runner, which uses Skin, so all runners share one child layout.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// The multiplayer parts: MainMenu's multiplayer room, the networked level "Multiplayer" and the practice level "Practice"
/// (level "1" with computer runners and the test weapons).
/// </summary>
public static partial class Scenes
{
    /// <summary>MainMenu's multiplayer room: its menu button, the room buttons, the TV and the level wall with a miniature per level.</summary>
    static void MultiplayerRoom(MainMenuCameraController mmcc)
    {
        // Joins the same CanvasOnScreen/MainButtons row as the new game, shop and settings
        // buttons.
        Btn("MultiplayerButton", Path("CanvasOnScreen/MainButtons"), mmcc.GoToMultiPlayer);
        var menu = Obj("MenuMultiplayer", null, typeof(MenuMultiplayerController)).GetComponent<MenuMultiplayerController>();
        (menu.customRoom, menu.randomRoom) = (Obj("CustomRoom", menu.gameObject), Obj("RandomRoom", menu.gameObject));
        Btn("CustomRoomButton", menu.gameObject, menu.ShowCustomRoom);
        Btn("RandomRoomButton", menu.gameObject, menu.ShowRandomRoom);
        var tv = Obj("TV", null, typeof(TVMultiplayer)).GetComponent<TVMultiplayer>();
        // Eleven sprites, Level0 to Level10, for the TV; the miniatures below are numbered 1 to
        // 10.
        tv.levelSprites = Enumerable.Range(0, 11).Select(n => new Sprite { name = "Level" + n }).ToArray();
        tv.screen = Obj("Screen", tv.gameObject, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        var wall = Obj("LevelSelectionWall", null, typeof(Animator), typeof(BoxCollider2D), typeof(LevelSelectionMultiplayerWall));
        for (int n = 1; n <= 10; n++)
        {
            // Each of the ten miniatures holds its number, the shared TV and the wall's own
            // Animator.
            var m = Obj("Miniature" + n, wall, typeof(Animator), typeof(BoxCollider2D), typeof(MuliplayerLevelMinature)).GetComponent<MuliplayerLevelMinature>();
            (m.levelNumber, m.tv, m.wallAnimator) = (n, tv, wall.GetComponent<Animator>());
        }
    }

    /// <summary>
    /// The networked level before the host starts: ground, start, checkpoints and finish at x 0/50/100/150/200, three babels
    /// side by side at x 60, the shark spawner (shark prefab, spawn point x -5), PlayerManager_net, the camera, ScoreCollector_net,
    /// BoostersController_net on "BoosterController" and the HUD. The runner is a prefab, resource "NetworkPlayer", that the host
    /// instantiates per player; its PlayerAbilities_net throws the "ThrownMatch" prefab.
    /// </summary>
    public static void MultiplayerLevel()
    {
        Obj("MultiplayerController", null, typeof(MultiplayerController));
        Obj("PlayerManager", null, typeof(PlayerManager_net));
        Box("Ground", null, 150f, -1f, 400f, 2f, "Ground", false).layer = GroundLayer;
        // Each marker's tag equals its name, spaces included, as in "Checkpoint 2".
        foreach (var (tag, x) in new[] { ("Start", 0f), ("Checkpoint", 50f), ("Checkpoint 2", 100f), ("Checkpoint 3", 150f), ("Win", 200f) })
        {
            var marker = Obj(tag);
            (marker.tag, marker.transform.position) = (tag, new Vector3(x, 0f));
        }
        // The three babels are built by the same call, so they differ only in name.
        for (int i = 0; i < 3; i++) Box("Babel" + i, null, 60f, 0f, 0.2f, Tall, "Untagged", true, typeof(Animator), typeof(BabelScript));

        var shark = Engine.Prefab(Obj("Shark", null, typeof(Animator), typeof(AudioSource), typeof(AudioSource), typeof(NetworkIdentity), typeof(Enemy_net)));
        // The Enemy tag is set on the prefab object itself.
        shark.tag = "Enemy";
        // Three AudioSources for EnemyGrowlSounds on a child of the shark.
        Obj("EnemyGrowlSound", shark, typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(EnemyGrowlSounds));
        var spawner = Obj("EnemySpawner", null, typeof(NetworkIdentity), typeof(EnemySpawner)).GetComponent<EnemySpawner>();
        (spawner.enemyPrefab, spawner.enemySpawnPoint) = (shark, Obj("EnemySpawnPoint"));
        // The spawn point sits at (−5, 1.5).
        spawner.enemySpawnPoint.transform.position = new Vector3(-5f, 1.5f, 0f);

        var match = Engine.Prefab(Box("ThrownMatch", null, 0f, 0f, 0.5f, 0.5f, "Untagged", true, typeof(Rigidbody2D), typeof(NetworkIdentity), typeof(Projectile_net)));
        var player = Engine.Prefab(Box("NetworkPlayer", null, 0f, 0.5f, 1f, 1f, "Player", false, typeof(Rigidbody2D), typeof(AudioSource),
            typeof(PlayerSounds), typeof(NetworkIdentity), typeof(PlayerAbilities_net), typeof(NewController_net), typeof(PlayerSetup)));
        // Runner returns the skin child, which is what carries the PlayerSkin tag.
        Runner(player).tag = "PlayerSkin";
        // The ground mask shifts 1 by GroundLayer, so only that layer's bit is set.
        var pa = player.GetComponent<PlayerAbilities_net>();
        (pa.groundLayer, pa.projectile) = (1 << GroundLayer, match);
        // NewController_net is the one behaviour PlayerSetup is given to switch off.
        player.GetComponent<PlayerSetup>().componentsToDisable = new Behaviour[] { player.GetComponent<NewController_net>() };
        Engine.RegisterResource("NetworkPlayer", player);

        var cam = Obj("Main Camera", null, typeof(Camera), typeof(CameraFollow_net));
        cam.tag = "MainCamera";
        var follow = cam.GetComponent<CameraFollow_net>();
        (follow.focusAreaSize, follow.lookAheadDstX, follow.verticalSmoothTime) = (new Vector2(3f, 5f), 5f, 0.1f);
        foreach (var n in new[] { "Coin", "Match", "Star" }) Obj(n, Obj("CollectPoints", cam));
        Obj("ScoreCollector", null, typeof(ScoreCollector_net)).tag = "ScoreCollector";
        // Boosters slow the enemy for 3.
        Obj("BoosterController", null, typeof(BoostersController_net)).GetComponent<BoostersController_net>().enemySlowTime = 3f;

        var canvas = Obj("Canvas", null, typeof(Canvas));
        Path("Canvas/BonusPanel/BoxBonus", typeof(Text));
        var slow = Ui("SlowDownButton", Path("Canvas/Buttons"), typeof(Image), typeof(Button), typeof(Animator));
        Ui("Timer", Ui("Activated", slow), typeof(Text));
        var climb = Ui("FastClimbingButton", Path("Canvas/Buttons"), typeof(Image), typeof(Button));
        Ui("ActiveCounter", climb, typeof(Image));
        Ui("ClimbCounter", climb, typeof(Text));
        var bar = Ui("ProgressBar", canvas, typeof(ProgressBar_net));
        // The bar image is tagged ProgressBar and resized on the next line, found by its child
        // name "Bar".
        Ui("Bar", bar, typeof(Image)).tag = "ProgressBar";
        bar.transform.Find("Bar").GetComponent<RectTransform>().sizeDelta = new Vector2(750f, 20f);
        // Checkpoint markers CP1 to CP3 are tagged "CP1GUI" to "CP3GUI".
        for (int i = 1; i <= 3; i++) Ui("CP" + i, bar, typeof(Image)).tag = "CP" + i + "GUI";
        Ui("Text", Ui("PercentageImage", bar, typeof(Image)), typeof(Text));
        var players = Ui("Players", bar);
        // Three player marker images under Players.
        for (int i = 1; i <= 3; i++) Ui("Player" + i, players, typeof(Image));
    }

    /// <summary>
    /// Level "1" with three computer runners ahead of the player: "Fake1" (Fake_Player_1, x 6) sets a trap at its zone x 9 and
    /// jumps at x 14, "Fake2" (Fake_Player_2, x 3) runs behind it, "Target" (Fake_Player_2, x 12) and "Ghost" (Fake_Player_3,
    /// x 20, flying). The player fires the test weapons with keys 1–6 (MultiplayerFakeAbilities).
    /// </summary>
    public static void Practice()
    {
        // Level() runs first so GameObject.Find("Player") below can find the player.
        Level();
        var projectile = Engine.Prefab(Box("Projectile", null, 0f, 0f, 0.3f, 0.3f, "Untagged", false, typeof(Rigidbody2D), typeof(Animator), typeof(Projectile)));
        // The trigger child links back to the Projectile of the prefab it sits in.
        Box("Trigger", projectile, 0f, 0f, 0.5f, 0.5f, "Untagged", true, typeof(ProjectileTrigger)).GetComponent<ProjectileTrigger>().projectile = projectile.GetComponent<Projectile>();
        var fast = Engine.Prefab(Box("FastProjectile", null, 0f, 0f, 0.3f, 0.3f, "Untagged", true, typeof(Rigidbody2D), typeof(FastProjectile)));
        var homing = Engine.Prefab(Box("HomingProjectile", null, 0f, 0f, 0.3f, 0.3f, "Untagged", true, typeof(Rigidbody2D), typeof(HomingProjectile)));
        var trap = Engine.Prefab(Obj("Trap", null, typeof(Rigidbody2D), typeof(Animator), typeof(Trap)));
        // Like the projectile, the trap's trigger child points back to its Trap.
        Box("Trigger", trap, 0f, 0f, 1f, 1f, "Untagged", true, typeof(TrapTrigger)).GetComponent<TrapTrigger>().trap = trap.GetComponent<Trap>();
        var explosion = Engine.Prefab(Obj("Explosion", null, typeof(CircleCollider2D), typeof(BombExplosion)));
        (explosion.GetComponent<CircleCollider2D>().radius, explosion.GetComponent<CircleCollider2D>().isTrigger) = (5f, true);
        var bomb = Engine.Prefab(Obj("RangeBomb", null, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Animation), typeof(RangeBomb)));
        (bomb.GetComponent<Animation>().clip, bomb.GetComponent<CircleCollider2D>().radius) = (new AnimationClip { name = "Spin" }, 0.2f);
        bomb.GetComponent<RangeBomb>().explosion = explosion;
        var bombTrigger = Obj("Trigger", bomb, typeof(CircleCollider2D), typeof(RangeBombTrigger));
        (bombTrigger.GetComponent<CircleCollider2D>().radius, bombTrigger.GetComponent<CircleCollider2D>().isTrigger) = (0.3f, true);
        // The bomb's trigger circle (radius 0.3) points back to its RangeBomb, whose own collider
        // has radius 0.2.
        bombTrigger.GetComponent<RangeBombTrigger>().bomb = bomb.GetComponent<RangeBomb>();
        var setBomb = Engine.Prefab(Obj("Bomb", null, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(BombExplosion)));    // set down: pushed up, its blast pushes
        (setBomb.GetComponent<CircleCollider2D>().radius, setBomb.GetComponent<CircleCollider2D>().isTrigger) = (2f, true);

        // Five shooters, with the player at index 0 and Ghost at index 4, which is set to fly.
        var shooters = new[] { GameObject.Find("Player"), Fake("Fake1", "Fake_Player_1", 6f), Fake("Fake2", "Fake_Player_2", 3f),
            Fake("Target", "Fake_Player_2", 12f), Fake("Ghost", "Fake_Player_3", 20f) };
        shooters[4].GetComponent<FakePlayerAbilities>().flying = true;
        var aimLine = Engine.Prefab(Obj("AimLine"));
        foreach (var s in shooters)
        {
            // All five get their own MultiplayerFakeAbilities, sharing the same prefabs and one
            // aim-line prefab.
            var w = s.AddComponent<MultiplayerFakeAbilities>();
            (w.projectile, w.fastProjectile, w.homingProjectile, w.bomb, w.rangeBomb, w.trap) = (projectile, fast, homing, setBomb, bomb, trap);
            w.aimLinePrefab = aimLine;
        }
        foreach (var (activity, x) in new[] { ("trap", 9f), ("jump", 14f) })
        {
            // Two trigger zones, at x 9 and 14, react only to the Fake_Player_1 tag, which only
            // Fake1 carries.
            var zone = Box("Fake_" + activity, null, x, 0f, 1f, Tall, "Untagged", true, typeof(FakeController)).GetComponent<FakeController>();
            (zone.playerTag, zone.activity) = ("Fake_Player_1", activity);
        }
    }

    /// <summary>A computer runner as the player is built: skin, ghost, colliders and sounds.</summary>
    static GameObject Fake(string name, string tag, float x)
    {
        // The computer runner starts at y 0.5 and uses its tag as its role.
        var fake = Box(name, null, x, 0.5f, 1f, 1f, tag, false, typeof(Rigidbody2D), typeof(AudioSource), typeof(PlayerSounds), typeof(FakePlayerAbilities));
        Runner(fake);
        // Computer runners jump with height 28 and hurt speed 3 on the ground layer mask.
        var f = fake.GetComponent<FakePlayerAbilities>();
        (f.groundLayer, f.jumpHeight, f.hurtSpeed) = (1 << GroundLayer, 28f, 3f);
        return fake;
    }

    /// <summary>What every runner holds besides its scripts: the skin (returned), the ghost, colliders, bubbles and sounds.</summary>
    static GameObject Runner(GameObject runner)
    {
        // The skin child is always named "Skin".
        var skin = Skin("Skin", runner);
        // The Animator goes on an inner Ghost; its parent, the outer Ghost, starts inactive.
        Obj("Ghost", Obj("Ghost", runner), typeof(Animator)).transform.parent.gameObject.SetActive(false);
        Obj("RoughCollider", runner);
        Obj("BubblesParticleSystem", runner, typeof(ParticleSystem));
        Box("WallCheck", runner, 0.8f, 0.3f, 0.4f, 0.6f, "Untagged", true, typeof(WallCheckTrigger));
        var sounds = runner.GetComponent<PlayerSounds>();
        // Jump, hit and death sounds share one array holding one clip.
        sounds.jumpClips = sounds.hitClips = sounds.deathClips = new[] { new AudioClip() };
        // The runner must already hold Rigidbody2D and PlayerSounds; both callers add them before
        // calling Runner.
        runner.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        return skin;
    }
}
