using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

public class MultiplayerTests
{
    /// <summary>
    /// The host's part of a local game (after TestGame.Start): loads "Multiplayer", starts the server (the spawner's
    /// OnStartServer brings the shark), creates one runner per player from the player prefab, marks the first as this
    /// machine's and spawns them (OnStartServer/OnStartClient). Remote runners are placed and moved as their clients' sync would.
    /// </summary>
    static PlayerAbilities_net[] HostGame(params (Vector3 at, Vector2 velocity)[] remotes)
    {
        PlayerManager_net.players.Clear();    // the game's statics, as a new process has them
        PlayerManager_net.localPlayerIsDead = false;
        Engine.LoadScene("Multiplayer");
        NetworkServer.active = true;
        NetworkServer.Spawned.Clear();
        Object.FindObjectOfType<EnemySpawner>().OnStartServer();
        var prefab = Resources.Load<GameObject>("NetworkPlayer");
        return remotes.Prepend((at: GameObject.FindWithTag("Start").transform.position + new Vector3(0f, 0.5f), velocity: Vector2.zero)).Select((r, i) =>
        {
            var go = Object.Instantiate(prefab, r.at, Quaternion.identity);
            go.GetComponent<NetworkIdentity>().isLocalPlayer = i == 0;
            NetworkServer.Spawn(go);
            go.GetComponent<Rigidbody2D>().velocity = r.velocity;
            return go.GetComponent<PlayerAbilities_net>();
        }).ToArray();
    }

    [Fact]
    public void J24_Multiplayer()
    {
        // A stands stuck mid-jump ahead; B runs ahead.
        TestGame.Start();
        var r = HostGame((new Vector3(5f, 4.5f), Vector2.zero), (new Vector3(20f, 0.5f), new Vector2(10.5f, 0f)));
        var (local, a, b) = (r[0], r[1], r[2]);
        Assert.Equal(new[] { local, a, b }.Select(p => "_Player " + p.GetComponent<NetworkIdentity>().netId), PlayerManager_net.players.Keys);

        // The stunning fart (bound key) stops the shark; R throws a match that hits the remote runner A.
        Input.Press((KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("SlowEnemy")));
        Input.Press(KeyCode.R);
        Engine.Run(1);
        Input.Release(KeyCode.R);
        Assert.Equal("RemotePlayer", a.tag);
        Assert.False(a.GetComponent<NewController_net>().enabled);
        Assert.True(local.GetComponent<NewController_net>().enabled);
        var shark = Enemy_net.Instance;
        Assert.True(shark.stunned && shark.anim.GetBool("Stunned"));
        Assert.Contains(NetworkServer.Spawned, o => o.GetComponent<Projectile_net>());
        var aSound = a.GetComponent<AudioSource>();
        Assert.True(Engine.RunUntil(() => aSound.isPlaying && aSound.clip == a.GetComponent<PlayerSounds>().hitClips[0], 60));

        // Once the local runner has passed A, A is the last one: the shark chases it and, passing it, eats it.
        Assert.True(Engine.RunUntil(() => shark.transform.position.x > a.transform.position.x + 3.5f, 600));    // its bite needs 3 past
        Assert.Same(a, PlayerManager_net.lastPlayer);
        shark.SendMessage("EnemyKillPlayer");    // the shark's animation event
        Assert.True(a.dead);
        Assert.False(a.transform.Find("Skin").gameObject.activeSelf);
        Assert.DoesNotContain(a, PlayerManager_net.players.Values);

        // Three babels kill the local runner: the shark is pulled up to 7 behind it, the buttons hide, and a second
        // later the camera follows the runner left, B.
        Assert.True(Engine.RunUntil(() => local.dead, 600));
        Assert.Equal(local.transform.position.x - 7f, shark.transform.position.x, 3);
        Assert.Null(GameObject.Find("Canvas/Buttons"));
        Engine.RunSeconds(2f);
        Assert.Same(b, CameraFollow_net.Instance.player);
        Assert.Equal(b.transform.position.x + 5f, CameraFollow_net.Instance.transform.position.x, tolerance: 1.5);    // looking ahead of it
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J24_MatchBoostersCostOneMatchPerCooldown()
    {
        TestGame.Start();
        Saver.Instance.matchesMultiplayer = 2;
        var local = HostGame()[0];
        var counter = GameObject.Find("Canvas/Buttons/FastClimbingButton/ClimbCounter").GetComponent<Text>();
        Engine.Run(2);
        Assert.Equal("2", counter.text);

        // Power jump: the runner jumps and one match goes; a second press within the second costs none.
        Input.Press(KeyCode.W);
        Engine.Run(1);
        Input.Release(KeyCode.W);
        Assert.Equal(local.fartJumpVelocity, local.rigidbody2d.velocity.y);
        Engine.Run(10);
        Input.Press(KeyCode.W);
        Engine.Run(1);
        Input.Release(KeyCode.W);
        Assert.Equal(1, Saver.Instance.matchesMultiplayer);
        Engine.RunSeconds(1.2f);
        Input.Press(KeyCode.D);
        Engine.Run(1);
        Input.Release(KeyCode.D);
        Assert.Equal(0, Saver.Instance.matchesMultiplayer);
        Assert.Equal("0", counter.text);

        // Out of matches, R throws nothing.
        Input.Press(KeyCode.R);
        Engine.Run(1);
        Assert.DoesNotContain(NetworkServer.Spawned, o => o.GetComponent<Projectile_net>());

        // A coin picked up flies off and counts, a match counts as a multiplayer match; an instant-kill babel kills the runner.
        GameObject coin = null;
        Engine.Build(() => coin = Scenes.Obj("Coin", null, typeof(Animation), typeof(SpriteRenderer), typeof(AudioSource), typeof(AudioSource), typeof(CoinSound)));
        (coin.tag, coin.GetComponent<CoinSound>().addCoinSound, coin.GetComponent<CoinSound>().pickupSound) = ("BoxBonus", new[] { new AudioClip() }, new[] { new AudioClip() });
        local.CollectBonus("Coin", coin);
        Engine.RunSeconds(1.1f);
        Assert.Equal((false, true, "1"), (coin.activeSelf, local.gameObject.activeSelf, GameObject.Find("Canvas/BonusPanel/BoxBonus").GetComponent<Text>().text));
        Object.FindObjectOfType<ScoreCollector_net>().AddMatch();
        Assert.Equal((1, "1"), (Saver.Instance.matchesMultiplayer, counter.text));
        var babel = GameObject.Find("Babel0").GetComponent<BabelScript>();
        babel.instantKill = true;
        babel.SendMessage("OnTriggerEnter2D", local.GetComponent<Collider2D>());
        Assert.True(local.dead);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J25_MultiplayerMenuAndTestOpponents()
    {
        TestGame.Start();
        GameControler.Instance.tutorial = false;    // a new game is in the tutorial, which reloads on input changes
        var cam = MainMenuCameraController.Instance;
        var tv = TVMultiplayer.Instance;
        GameObject.Find("CanvasOnScreen/MainButtons/MultiplayerButton").GetComponent<Button>().onClick.Invoke();
        Assert.True(cam.GetComponent<Animator>().GetBool("MultiPlayer"));
        cam.ScreenMultiPlayer();    // animation events end each camera move
        GameObject.Find("MenuMultiplayer/CustomRoomButton").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(WhichScreen.ScreenName.multiplayerCustom, WhichScreen.Instance.currentScreen);
        Assert.True(GameObject.Find("MenuMultiplayer/CustomRoom").activeSelf);

        // On the room screen a miniature opens the level wall but picks nothing; there it picks its level, shown on Back.
        var miniature = GameObject.Find("LevelSelectionWall/Miniature3");
        miniature.SendMessage("OnMouseDown");
        Assert.True(cam.GetComponent<Animator>().GetBool("LevelSelectionMultiplayer"));
        Assert.Equal(0, tv.textureToShow);
        cam.ScreenLevelSelectionMultiplayer();
        miniature.SendMessage("OnMouseDown");
        Input.PressButton("Cancel");
        Engine.Run(2);
        Assert.Same(tv.levelSprites[3], tv.screen.sprite);

        // Practice: the player's shot (key 1, aimed ahead) hits Fake2; Fake1 sets a trap that catches Fake2 behind it,
        // then jumps; Ghost flies.
        Engine.LoadScene("Practice");
        Engine.Run(1);
        var player = GameObject.Find("Player").transform;
        FakePlayerAbilities Fake(string name) => GameObject.Find(name).GetComponent<FakePlayerAbilities>();
        var (fake1, fake2, target, ghost) = (Fake("Fake1"), Fake("Fake2"), Fake("Target"), Fake("Ghost"));
        Fire(player, KeyCode.Alpha1);
        Assert.Single(Object.FindObjectsOfType<Projectile>());    // the computer runners don't take the keys
        Assert.True(Engine.RunUntil(() => fake2.playerSpeedX == fake2.hurtSpeed, 60));
        Assert.True(Engine.RunUntil(() => !fake2, 120));
        Assert.True(Engine.RunUntil(() => fake1.jumped && fake1.rigidbody2d.velocity.y == fake1.jumpHeight, 120));
        Assert.True(ghost.flying && ghost.transform.Find("Ghost").gameObject.activeSelf && !ghost.transform.Find("Skin").gameObject.activeSelf);
        Assert.Equal(16.5f, ghost.playerSpeedX);
        Assert.Equal(0f, ghost.rigidbody2d.velocity.y);    // it does not climb on its own

        // Key 2's fast shot keeps its speed; key 3's homing shot steers into a computer runner.
        Fire(player, KeyCode.Alpha2);
        Engine.Run(2);
        Assert.Equal(40f, Object.FindObjectOfType<FastProjectile>().GetComponent<Rigidbody2D>().velocity.magnitude, 3);
        Fire(player, KeyCode.Alpha3);
        var homing = Object.FindObjectOfType<HomingProjectile>();
        Assert.True(Engine.RunUntil(() => !homing, 120));
        Assert.Equal(fake1.hurtSpeed, fake1.playerSpeedX);                  // the nearest, up in its jump

        // Key 5 throws a bomb along the aim: its blast pushes Target forward and up. Key 4 sets a bomb down, pushed up,
        // whose blast pushes the player.
        Fire(player, KeyCode.Alpha5);
        Assert.True(Engine.RunUntil(() => target.rigidbody2d.velocity == new Vector2(25f, 25f), 60));
        Fire(player, KeyCode.Alpha4);
        var bomb = GameObject.Find("Bomb(Clone)").transform;
        float y = bomb.position.y;
        Assert.True(Engine.RunUntil(() => PlayerAbilities.Instance.rigidbody2d.velocity == new Vector2(25f, 25f), 30));
        Assert.True(bomb.position.y > y);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>Aims straight ahead of the runner with the mouse and presses the weapon key.</summary>
    static void Fire(Transform runner, KeyCode key)
    {
        Input.mousePosition = Camera.main.WorldToScreenPoint(runner.position) + new Vector3(1000f, 0f);
        Engine.Run(1);    // the aim follows the mouse at the end of each frame
        Input.Press(key);
        Engine.Run(1);
        Input.Release(key);
    }

    [Fact]
    public void J25_BombBlastPushesBySideAndDistance()
    {
        TestGame.Start();
        GameControler.Instance.tutorial = false;
        Engine.LoadScene("Practice");
        var swimmer = GameObject.Find("Fake2").GetComponent<FakePlayerAbilities>();
        swimmer.swimming = true;    // a runner that starts in water
        Engine.Run(1);
        Assert.Equal(swimmer.swimGravity, swimmer.rigidbody2d.gravityScale);
        var rangeBomb = GameObject.Find("Player").GetComponent<MultiplayerFakeAbilities>().rangeBomb;
        var explosion = rangeBomb.GetComponent<RangeBomb>().explosion;
        var at = new Vector3(40f, 0.5f);
        var cases = new[] { ("Fake1", -2f, new Vector2(-37.5f, 25f)), ("Fake2", 2f, new Vector2(25f, 25f)),
                            ("Target", -4.5f, new Vector2(-18.75f, 12.5f)), ("Ghost", 4.5f, new Vector2(25f / 1.3f, 12.5f)) };
        foreach (var (name, dx, _) in cases) GameObject.Find(name).transform.position = at + new Vector3(dx, 0f);
        Object.Instantiate(explosion, at, Quaternion.identity);    // as RangeBomb.Explode does
        Engine.Run(2);
        foreach (var (name, _, push) in cases)
            Assert.Equal(push, GameObject.Find(name).GetComponent<Rigidbody2D>().velocity);

        // A bomb lying on the ground by a runner explodes once.
        var target = GameObject.Find("Target").GetComponent<FakePlayerAbilities>();
        (target.transform.position, target.rigidbody2d.velocity) = (at + new Vector3(10f, 0f), Vector2.zero);
        var bomb = Object.Instantiate(rangeBomb, target.transform.position + Vector3.down * 0.4f, Quaternion.identity).GetComponent<RangeBomb>();
        bomb.throwingPlayer = GameObject.Find("Player").transform;
        Assert.True(Engine.RunUntil(() => !bomb, 30));
        Assert.Equal(2, Object.FindObjectsOfType<BombExplosion>().Length);
        Assert.Empty(Engine.Exceptions);
    }
}
