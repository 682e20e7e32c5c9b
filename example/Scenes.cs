/*
 * Build, which Install hands to Host, creates a scene's objects by name and wires their fields as
 * the Inspector would: a few for the main menu, and for a level the pools, runner, UI, tile
 * templates and chasers. Play steps frames, calling HostPart before each one. HostPart sends the
 * police catch trigger, detects when the runner reaches the end of its tile, taps at every change
 * of direction, and sends OnBecameInvisible to tiles left three behind. Meet places one tagged
 * object ahead and sends its trigger. The static fields hold the last built level's objects and
 * track state, which Level resets.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part of the game: builds in code the objects that the game's scenes would hold
/// (scene files are not written; art is blank placeholders), and does what physics and the
/// renderer would: a trigger when two bodies meet, OnBecameInvisible for a tile left behind. The
/// player's part steers the runner along the track with taps.
/// </summary>
public static class Scenes
{
    /// <summary>The tile items by index, as TileItemSpawn and TileCollider use them: item i is child i.</summary>
    static readonly string[] ItemTags = { "Untagged", "Coin", "Spike", "PickUpRed", "PickUpBlue", "PickUpGreen",
        "GoldPot", "Fire", "Bomb", "Coconut", "Shield2", "Untagged", "Untagged", "Untagged", "Untagged", "Untagged",
        "Posion", "ShrinkPosion", "Accelerator2", "Untagged", "Enemy", "MediPack", "Untagged", "Untagged", "MediPack" };

    /// <summary>The level scenes, as GameplayControllerLanvodex names them; other scenes are menus.</summary>
    static readonly string[] LevelScenes = { "Level1", "Level2A", "Level3A", "Level4A", "Level5B", "Level6" };

    /// <summary>
    /// canvas parents every UI object; prefabs parents templates and is kept inactive.
    /// </summary>
    static Transform canvas, prefabs;
    /// <summary>
    /// The tile the runner is on now; HostPart reads its attach point to tell when the runner
    /// reaches the next tile.
    /// </summary>
    static GameObject onTile;
    static SimplePeopleController runner;
    /// <summary>
    /// police and killer are kept so HostPart can test their distance every frame.
    /// </summary>
    static GhostScript police;
    static ZombieScript3 killer;
    /// <summary>
    /// Tiles the runner has left, oldest first; HostPart holds at most three.
    /// </summary>
    static readonly System.Collections.Generic.Queue<GameObject> passed = new System.Collections.Generic.Queue<GameObject>();
    /// <summary>
    /// True while the runner heads along -x (a leftTile), false while it heads along +z.
    /// </summary>
    static bool goingLeft;

    /// <summary>How many turns the player tapped, and how many tiles fell out of view, this level.</summary>
    public static int Turns, TilesLeftBehind;

    /// <summary>
    /// Host calls Build with the scene's name.
    /// </summary>
    public static void Install() => Host.SceneBuilder = Build;

    /// <summary>Loads a scene and steps the frame in which the load takes effect. A level is loaded
    /// as the game's buttons load one: the loading panel shows until the new scene is in.</summary>
    public static void Load(string scene)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        // On the very first load no LoadingScreen exists yet. For a level, PlayLoadingScreen
        // clears levelHasBegan on the kept instance, so callers can wait for the new scene's hide
        // delay.
        if (LevelScenes.Contains(scene) && LoadingScreen.instance != null) LoadingScreen.instance.PlayLoadingScreen();
        Host.Step();
    }

    /// <summary>The runner of the level last built.</summary>
    public static SimplePeopleController Runner => runner;
    public static GameplayControllerLanvodex Gameplay => GameplayControllerLanvodex.instance;

    /// <summary>
    /// GameController and LoadingScreen destroy a second copy in their Awake, so rebuilding them
    /// for every scene leaves the kept instance in place.
    /// </summary>
    static void Build(string scene)
    {
        // Placed in every scene as prefabs are; the kept ones keep their first copy.
        Make("GameController").AddComponent<GameController>();
        var loading = Make("LoadingScreen").AddComponent<LoadingScreen>();
        loading.loadingPanel = Make("LoadingPanel", loading.transform);
        Make("LeaderboardsController").AddComponent<LeaderboardsController>();
        var music = Make("MusicController");
        music.AddComponent<AudioSource>();
        var m = music.AddComponent<MusicController>();
        m.goldPotSound = Clip("GoldPot");
        m.unlockCharSound = Clip("UnlockChar");
        canvas = Make("Canvas").transform;
        prefabs = Make("Prefabs").transform;
        // With the parent inactive, no template under it is active in the hierarchy, so their
        // components neither Awake nor Update.
        prefabs.gameObject.SetActive(false);
        if (scene == "MainMenu2")
        {
            Make("MainMenu").AddComponent<MainMenuController>().signInText = Label("SignInText", "Sign In");
            // QualitySettingText is set through Set, by field name, via reflection.
            Set(Make("ResolutionMenu").AddComponent<ResolutionMenu>(), "QualitySettingText", Label("QualityText"));
        }
        else if (LevelScenes.Contains(scene)) Level();
    }

    /// <summary>
    /// Builds one level's objects, then resets the track state; the statics outlive a scene load,
    /// so this reset is what starts each level at zero turns.
    /// </summary>
    static void Level()
    {
        // Pool creates each pool from one template with three pooled copies.
        Pool<SuperchargedPoolerScript>("SuperChargedTrail");
        Pool<BlackSmokePoolerScript>("BlackSmoke");
        Pool<CoinPoolerScript>("CoinEffect");
        Pool<CoinPoolerScript1>("CoinLost");
        Pool<CoinSoundPoolerScript>("CoinSound");
        Pool<DrinkSoundPoolerScript>("DrinkSound");
        Pool<ExplodePoolerScript>("Explosion");
        Pool<ExplosionSoundPoolerScript>("ExplosionSound");
        Pool<GemGreenPoolerScript>("GemGreenEffect");
        Pool<GemPoolerScript>("GemEffect");
        Pool<GemRedPoolerScript>("GemRedEffect");
        Pool<GemSoundPoolerScript>("GemSound");
        Pool<GoldpotSoundPoolerScript>("GoldpotSound");
        Pool<LaserPoolerScript>("Laser");
        Pool<MediPackSoundPoolerScript>("MediPackSound");
        Pool<PlayerHurtSoundPoolerScript>("PlayerHurtSound");
        Pool<PowerUpSoundPoolerScript>("PowerUpSound");
        Make("LivesController").AddComponent<LivesController>();
        Make("AdsController").AddComponent<AdsController>();
        var shop = Make("ShopLives").AddComponent<ShopLivesController>();
        shop.buyLivesText = Label("BuyLivesText");
        shop.buyCoinForLivesBTN = Ui("BuyCoinForLives");
        shop.buyLivesBTN = Ui("BuyLives").AddComponent<Button>();

        var player = Make("Player", null, "Player");
        // The runner starts at (0,1,2), ahead of the police at z -3, the police killer at -9 and
        // the chaser at -12.
        player.transform.position = new Vector3(0f, 1f, 2f);
        player.AddComponent<AudioSource>();
        player.AddComponent<Collider>();
        player.AddComponent<Rigidbody>();
        var model = Make("Model", player.transform);
        var modelAnimator = model.AddComponent<Animator>();
        var model2 = model.AddComponent<SimplePeopleController2>();
        model2.animator2 = modelAnimator;
        model2.particleSys5 = Prefab("Smoke");
        Make("ZombieFigure", model.transform);
        var camera = Make("Main Camera", player.transform, "MainCamera");
        camera.AddComponent<SetResolution>().cam = camera.AddComponent<Camera>();

        var c = runner = player.AddComponent<SimplePeopleController>();
        c.MyTransform = player.transform;
        // The runner gets 30 character models under Model and 10 dialog panels.
        c.Character = Enumerable.Range(0, 30).Select(i => Make("Character" + i, model.transform)).ToArray();
        c.Dialog = Enumerable.Range(0, 10).Select(i => Ui("Dialog" + i)).ToArray();
        c.FrontCollider = Make("FrontCollider", player.transform);
        c.Shield = Make("Shield", player.transform);
        Make("Fork", player.transform, "Fork").AddComponent<Collider>();
        Make("Hammer", player.transform, "Hammer").AddComponent<Collider>();
        c.speedText = Label("SpeedText");
        c.speedSlider = Slider("SpeedSlider", 18f);
        c.healthSlider = Slider("HealthSlider", 100f);
        c.health200Icon = Ui("Health200Icon");
        // All five particle fields share one template.
        c.particleSys = c.particleSys2 = c.particleSys3 = c.particleSys4 = c.particleSys5 = Prefab("Particles");
        c.restartButton = Ui("RestartButton").AddComponent<Button>();
        c.menuButton = Ui("MenuButton").AddComponent<Button>();
        var gameOver = Ui("GameOverPanel", false);
        c.gameOverAnimator = gameOver.AddComponent<Animator>();
        c.newHighScore = Label("NewHighScore", "New High Score!", false);
        c.background = Ui("Background").AddComponent<Image>();
        c.scoreInGameText = Label("ScoreText");
        c.scoreTexts = new[] { Label("ScoreLabel"), Label("DistanceText"), Label("HighScoreText") };
        c.goldCoinInGameText = Label("GoldCoinText");
        c.gemInGameText = Label("GemText");
        c.damageImage = Ui("DamageImage").AddComponent<Image>();
        c.coin_pickup = Clip("coin_pickup");
        c.GemSound = Clip("GemSound");
        c.GameOverSound = Clip("GameOver");
        c.ZombieHurt = Clip("ZombieHurt");
        c.playerMinYPosition = -5f;

        var g = Make("GameplayController").AddComponent<GameplayControllerLanvodex>();
        g.gameObject.AddComponent<AudioSource>();
        g.controller = c;
        g.Finger = Ui("Finger");
        g.gameUIplayerDiedPanel = Ui("GameUIPlayerDiedPanel", false);
        g.playerDiedPanel = Ui("PlayerDiedPanel", false);
        g.yesButton = Ui("YesButton");
        g.noButton = Ui("NoButton");
        g.MenuButtons = Ui("MenuButtons");
        g.earnLivesPanel = Ui("EarnLivesPanel", false);
        g.MovieForCoinsButton = Ui("MovieForCoinsButton");
        g.movieForCharacterPanel = Ui("MovieForCharacterPanel", false);
        g.presentBox = Ui("PresentBox");
        g.confetti = Ui("Confetti", false);
        g.character = Enumerable.Range(0, 5).Select(i => Ui("UnlockCharacter" + i)).ToArray();
        g.unlockCharBtn = Ui("UnlockCharButton");
        g.watchVideoText = Label("WatchVideoText", "Watch Video & Earn Some Gold Coins?");
        g.watchVideoText2 = Label("WatchVideoText2", "Get 10 Free");
        g.watchVideoText3 = Label("WatchVideoText3");
        // The game-over panel's single Animator is shared by both controllers.
        g.gameOverAnimator = c.gameOverAnimator;
        g.coinsText = Label("CoinsText");
        g.AddCoinSound = Clip("AddCoin");
        g.LevelUnlocked = Label("LevelUnlocked", "Level Unlocked!");
        g.PercentSlider = Slider("PercentSlider", 100f);
        // These fields are set by name through Set, which also reaches private fields.
        Set(g, "rewardPanelAnim", Ui("RewardPanel").AddComponent<Animator>());
        Set(g, "earnCoinAnim", Ui("EarnCoin").AddComponent<Animation>());
        Set(g, "unlockCharAnim", Ui("UnlockChar").AddComponent<Animation>());
        Set(g, "PercentText", Label("PercentText"));

        var start = Make("StartPlatform");
        start.AddComponent<StartPlatformTurnOff>().mainCharacter = player;
        // The start platform ends 10 units along +z, so the first tile is looked for at (0,0,10).
        AttachPoints(start.transform, new Vector3(0f, 0f, 10f));
        var tiles = Make("TileManager").AddComponent<TileManager>();
        tiles.simplePeopleController = c;
        tiles.currentTile = onTile = start;
        tiles.switchTileInGame = true;
        // Each template's attach point is its end: a leftTile ends 10 units along -x, a topTile 10
        // units along +z.
        tiles.tilePrefabs = new[] { Tile("leftTile", new Vector3(-10f, 0f, 0f), player), Tile("topTile", new Vector3(0f, 0f, 10f), player) };
        // This clears the previous level's track state.
        passed.Clear();
        goingLeft = false;
        Turns = TilesLeftBehind = 0;

        var ghost = police = Make("Police", null, "Police").AddComponent<GhostScript>();
        ghost.transform.position = new Vector3(0f, 1f, -3f);
        ghost.gameObject.AddComponent<Collider>();
        ghost.controller = c;
        killer = Make("PoliceKiller").AddComponent<ZombieScript3>();
        killer.transform.position = new Vector3(0f, 1f, -9f);
        killer.Mytransform = killer.transform;
        killer.mainCharacter = player;
        killer.police = ghost.gameObject;
        killer.policetransform = ghost.transform;
        killer.controller = c;
        killer.ghostScript = ghost;
        killer.ZamBody = Make("ZamBody", killer.transform);
        killer.rigidBody = killer.gameObject.AddComponent<Rigidbody>();
        killer.animator = killer.gameObject.AddComponent<Animator>();
        var chaser = Make("Chaser").AddComponent<ZombieChaserL1New>();
        chaser.transform.position = new Vector3(0f, 1f, -12f);
        chaser.Mytransform = chaser.transform;
        chaser.mainCharacter = player;
        chaser.mainCharacterTransform = player.transform;
        chaser.controller = c;
        chaser.police = ghost.gameObject;
        chaser.policetransform = ghost.transform;
        chaser.ghostScript = ghost;
        chaser.ZamBody = Make("ZamBody", chaser.transform);
        chaser.rigidBody = chaser.gameObject.AddComponent<Rigidbody>();
        chaser.animator = chaser.gameObject.AddComponent<Animator>();
        chaser.damageImage = c.damageImage;
    }

    /// <summary>A tile: child 0 holds the attach points for the next tile, children 1 to 24 are its items.</summary>
    static GameObject Tile(string name, Vector3 end, GameObject player)
    {
        // Both templates are tagged Tile under the inactive prefabs parent, so HostPart finds only
        // copies that are active in the scene.
        var tile = Prefab(name, "Tile");
        AttachPoints(tile.transform, end);
        var items = new GameObject[25];
        // Child 0 is AttachPoints, because AttachPoints runs before any item is made.
        items[0] = tile.transform.GetChild(0).gameObject;
        // Items 1 to 24 take their tags from ItemTags, each with a Collider, and start inactive.
        for (int i = 1; i < items.Length; i++)
        {
            items[i] = Make("Item" + i, tile.transform, ItemTags[i]);
            items[i].AddComponent<Collider>();
            items[i].SetActive(false);
        }
        var looks = items[11].AddComponent<TileSelect>();
        for (int i = 0; i < 3; i++) Make("Look" + i, looks.transform);
        Set(items[12].AddComponent<TileSelect1>(), "mainCharacter", player);
        for (int i = 0; i < 2; i++) Make("Road" + i, items[12].transform);
        // Of all items, only 11 and 12 (the tile's look and road selectors) start active.
        items[11].SetActive(true);
        items[12].SetActive(true);
        var group = items[19].AddComponent<ZombieSelect>();
        group.Zombie1 = Make("Zombie1", group.transform);
        group.Zombie2 = Make("Zombie2", group.transform);
        group.Zombie3 = Make("Zombie3", group.transform);
        group.Zombie4 = Make("Zombie4", group.transform);
        // TileCollider and TileItemSpawn share one array, so index i means the same child to both.
        tile.AddComponent<TileCollider>().Items = items;
        tile.AddComponent<TileItemSpawn>().Items = items;
        return tile;
    }

    /// <summary>
    /// Left and Top sit at the same point; HostPart reads child 0 of AttachPoints, which is Left.
    /// </summary>
    static void AttachPoints(Transform tile, Vector3 end)
    {
        var points = Make("AttachPoints", tile);
        Make("Left", points.transform).transform.localPosition = end;
        Make("Top", points.transform).transform.localPosition = end;
    }

    static void Pool<T>(string effect) where T : SuperchargedPoolerScript
    {
        var pool = Make(typeof(T).Name).AddComponent<T>();
        pool.pooledObject = Prefab(effect);
        pool.pooledAmount = 3;
    }

    public static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        // The tag must already be defined, or assigning it throws.
        var go = new GameObject(name) { tag = tag };
        // Passing false keeps the local position at zero under the parent; a null parent puts the
        // object at the scene root.
        go.transform.SetParent(parent, false);
        return go;
    }

    static GameObject Prefab(string name, string tag = "Untagged") => Make(name, prefabs, tag);

    static GameObject Ui(string name, bool active = true)
    {
        var go = Make(name, canvas);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, string text = "", bool active = true)
    {
        var label = Ui(name, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Slider Slider(string name, float max)
    {
        var slider = Ui(name).AddComponent<Slider>();
        slider.maxValue = max;
        return slider;
    }

    /// <summary>
    /// Each clip holds one sample, on one channel, at 44100 Hz, and is not streamed.
    /// </summary>
    static AudioClip Clip(string name) => AudioClip.Create(name, 1, 1, 44100, false);

    /// <summary>Sets a field as the Inspector does, private [SerializeField] ones too.</summary>
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>Steps frames, doing the host's part before each: physics' triggers, the renderer's
    /// OnBecameInvisible, and the player's taps that keep the runner on the track.</summary>
    public static void Play(float seconds)
    {
        // Play runs ceil(seconds / FrameTime) frames. The 1e-4 keeps a float quotient just above a
        // whole number from adding a frame: with 0.02 s frames, 3 s gives 150 frames.
        // Play(Host.FrameTime) runs one frame, and zero or fewer seconds run none.
        for (int i = (int)System.Math.Ceiling(seconds / Host.FrameTime - 1e-4); i > 0; i--)
        {
            HostPart();
            Host.Step();
        }
    }

    static void HostPart()
    {
        // The killer catches the police only within 1 unit, only when both are active, and only
        // once, since pkilled then stops further triggers.
        if (killer != null && killer.gameObject.activeInHierarchy && police != null && police.gameObject.activeInHierarchy &&
            !police.pkilled && Vector3.Distance(killer.transform.position, police.transform.position) < 1f)
            killer.SendMessage("OnTriggerEnter", police.GetComponent<Collider>());
        // Steering runs only during a run and after a level has set onTile.
        if (runner == null || !runner.isPlaying || onTile == null) return;
        Vector3 end = onTile.transform.GetChild(0).GetChild(0).position, p = runner.MyTransform.position;
        // The end counts as reached at p.x <= end.x when heading left, or at p.z >= end.z when
        // heading forward; until then nothing changes.
        if (goingLeft ? p.x > end.x : p.z < end.z) return;
        // The next tile is the one whose position lies within 0.01 of that end on x and z; if
        // TileManager has not placed it yet, the check repeats next frame.
        var next = GameObject.FindGameObjectsWithTag("Tile").FirstOrDefault(t => t != onTile &&
            System.Math.Abs(t.transform.position.x - end.x) < 0.01f && System.Math.Abs(t.transform.position.z - end.z) < 0.01f);
        if (next == null) return;
        passed.Enqueue(onTile);
        onTile = next;
        // A tap happens only when the direction changes: on a forward run, a leftTile flips
        // goingLeft, counts a turn and taps; a second leftTile does not.
        if ((next.name == "leftTile") != goingLeft)
        {
            goingLeft = !goingLeft;
            Turns++;
            Host.Tap();
        }
        // When a fourth tile is queued, the oldest gets OnBecameInvisible, as if the camera had
        // lost sight of it.
        if (passed.Count <= 3) return;
        passed.Dequeue().SendMessage("OnBecameInvisible");
        TilesLeftBehind++;
    }

    /// <summary>Puts a pickup or hazard with that tag on the path ahead and plays until the runner
    /// reaches it, when physics sends the runner the trigger.</summary>
    public static GameObject Meet(string tag)
    {
        // The object is left in the scene after the trigger.
        var thing = Make(tag, null, tag);
        thing.AddComponent<Collider>();
        // Up to 300 single frames, until the runner is within 1 unit.
        for (int frame = 0; frame < 300 && Vector3.Distance(runner.MyTransform.position, thing.transform.position) > 1f; frame++)
        {
            // Whenever the runner is farther than 2 units from the object, it is moved 2 units
            // ahead along the current direction.
            if (Vector3.Distance(runner.MyTransform.position, thing.transform.position) > 2f)
                thing.transform.position = runner.MyTransform.position + (goingLeft ? Vector3.left : Vector3.forward) * 2f;
            Play(Host.FrameTime);
        }
        // Sent even when 300 frames pass without the runner reaching the object.
        runner.SendMessage("OnTriggerEnter", thing.GetComponent<Collider>());
        return thing;
    }
}
