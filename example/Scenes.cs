/*
 * Builds the game's three scenes and its resources in code and hands them to the engine host.
 * Start resets the host, sets the cloud folder, save path and a default screen, then registers
 * Boot, Menu and Game as the builders for scene indices 0, 1 and 2. It also adds the RobinHood
 * controller and one boss prefab per level as named resources, and loads scene 0 only after all of
 * that is in place. The private helpers each create an object or attach one component with its
 * fields set. Ground, Runner, Foreground, Effect, SettingsMenu and CloudLayers are shared by the
 * menu and the game.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes of this version, built in code as the engine would load them: 0 boot, 1 main menu,
/// 2 the game, with the prefabs and resources their scripts use. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Used both as a layer index and, shifted, as a mask: 1 &lt;&lt; 8 = 256 is what whatIsGround
    /// holds in both archers.
    /// </summary>
    public const int GroundLayer = 8;
    /// <summary>
    /// The aiming circle's layer; its mask 1 &lt;&lt; 9 = 512 goes into projectileCircleLayer.
    /// </summary>
    public const int CircleLayer = 9;
    /// <summary>
    /// Drives the resource names BossLevel1 to BossLevel5, the menu buttons Boss1 to Boss5 and the
    /// game archer's numOfBosses, so these three stay in step.
    /// </summary>
    public const int NumOfBosses = 5;

    /// <summary>A fresh engine with the three scenes and the resources, saving into saveFolder and the cloud's saved games into cloudFolder (null: memory); scene 0 loads on the first frame.</summary>
    public static void Start(string saveFolder, string cloudFolder = null)
    {
        // Everything below configures the engine just reset, so a second call to Start begins
        // again from a fresh host.
        EngineHost.Reset();
        EngineHost.SetCloudFolder(cloudFolder);
        // CreateDirectory also creates missing parent folders and does nothing if the folder
        // exists. GetFullPath resolves a relative folder against the current directory, so "saves"
        // becomes <cwd>/saves/files.
        Directory.CreateDirectory(saveFolder);
        // The game saves beside its persistent data folder, as on the phone.
        EngineHost.PersistentDataPath = Path.Combine(Path.GetFullPath(saveFolder), "files");
        // This is only a default: Program.Start calls SetScreen again afterwards when $SCREEN is
        // set.
        EngineHost.SetScreen(1920, 1080, 400f);
        // The builders are passed as delegates and are not run here; each one runs when its index
        // is loaded.
        EngineHost.RegisterScene(0, Boot);
        EngineHost.RegisterScene(1, Menu);
        EngineHost.RegisterScene(2, Game);
        // Resources are found by string, so these names must match the lookups exactly.
        EngineHost.AddResource("RobinHood", new RuntimeAnimatorController { name = "RobinHood" });
        for (int i = 1; i <= NumOfBosses; i++)
        {
            // "BossLevel" + i gives BossLevel1 to BossLevel5, the same names Boss gives its
            // prefabs.
            EngineHost.AddResource("BossLevel" + i, Boss(i));
        }
        // Comes last so that every scene and resource is registered before the first load.
        SceneManager.LoadScene(0);
    }

    // ---------------------------------------------------------------- helpers

    static GameObject Obj(string name, float x = 0f, float y = 0f, string tag = null)
    {
        // The object goes at (x, y, 0); its tag is set only when one is given, so untagged objects
        // keep the default.
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0f);
        if (tag != null) go.tag = tag;
        return go;
    }

    /// <summary>
    /// Takes its object from the host rather than from new GameObject; the tag is again optional.
    /// </summary>
    static GameObject Prefab(string name, string tag = null)
    {
        GameObject go = EngineHost.Prefab(name);
        if (tag != null) go.tag = tag;
        return go;
    }

    /// <summary>
    /// The child is placed at x, y through the host, and tagging works as in Obj.
    /// </summary>
    static GameObject Child(GameObject parent, string name, float x = 0f, float y = 0f, string tag = null)
    {
        GameObject go = EngineHost.Child(parent, name, x, y);
        if (tag != null) go.tag = tag;
        return go;
    }

    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    /// <summary>
    /// The placeholder sprite is named after its object. Passing shown as false leaves the renderer
    /// disabled, as for Countdown, EffectScreen and the reticles.
    /// </summary>
    static SpriteRenderer Sprite(GameObject go, bool shown = true)
    {
        var r = Add<SpriteRenderer>(go);
        r.sprite = new Sprite { name = go.name };
        r.enabled = shown;
        return r;
    }

    /// <summary>
    /// Boxes are triggers by default; Ground and Runner pass false to get solid colliders. ox and
    /// oy shift the box away from the object's centre.
    /// </summary>
    static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = true, float ox = 0f, float oy = 0f)
    {
        var b = Add<BoxCollider2D>(go);
        b.size = new Vector2(w, h);
        b.offset = new Vector2(ox, oy);
        b.isTrigger = trigger;
        return b;
    }

    /// <summary>
    /// A gravity scale of 0 keeps a body from falling: the destroy edge, bomber, bullet, barrel and
    /// butterfly all use it. Arrows use 1 and the archer uses 4.
    /// </summary>
    static Rigidbody2D Body(GameObject go, float gravityScale)
    {
        var body = Add<Rigidbody2D>(go);
        body.gravityScale = gravityScale;
        return body;
    }

    /// <summary>
    /// Each label sits on its own new object at the origin.
    /// </summary>
    static Text Label(string name, string text = "", string tag = null)
    {
        var t = Add<Text>(Obj(name, 0f, 0f, tag));
        t.text = text;
        return t;
    }

    static Image Icon(string name)
    {
        var image = Add<Image>(Obj(name));
        image.sprite = new Sprite { name = name };
        return image;
    }

    /// <summary>
    /// A false value leaves the animator off, as for Menu, MenuBtn, RetryBtn, Warning and the
    /// flashes.
    /// </summary>
    static Animator Anim(GameObject go, bool enabled = true)
    {
        var a = Add<Animator>(go);
        a.enabled = enabled;
        return a;
    }

    /// <summary>
    /// ScrollAcross and ScrollAcrossMM each have their own scrollSpeed, so the type is tested case
    /// by case. For any other T the speed is ignored.
    /// </summary>
    static T Scroll<T>(GameObject go, float speed) where T : Component
    {
        T c = Add<T>(go);
        if (c is ScrollAcross s) s.scrollSpeed = speed;
        if (c is ScrollAcrossMM m) m.scrollSpeed = speed;
        return c;
    }

    /// <summary>
    /// Builds a prefab with a sprite and an animator, and sets DestroyAfterTime to the given
    /// seconds; every call here passes 0.5.
    /// </summary>
    static GameObject Effect(string name, float seconds)
    {
        GameObject go = Prefab(name);
        Sprite(go);
        Anim(go);
        Add<DestroyAfterTime>(go).time = seconds;
        return go;
    }

    /// <summary>
    /// Centred at y 0.9 with height 1.8, the solid box spans y 0 to 1.8 and is 400 wide. Layer 8
    /// puts it inside the archers' ground mask.
    /// </summary>
    static GameObject Ground()
    {
        GameObject ground = Obj("Ground", 0f, 0.9f, "Ground");
        ground.layer = GroundLayer;
        Box(ground, 400f, 1.8f, false);
        Sprite(ground);
        return ground;
    }

    /// <summary>The archer's body, shared by the menu's and the game's: it falls, lands and is drawn in the palette.</summary>
    static GameObject Runner(string name)
    {
        // At y 2.3 with a box 1 high, the body's bottom is at 1.8, right on the ground's top, and
        // gravity scale 4 keeps it pulled down.
        GameObject player = Obj(name, -1f, 2.3f, "Player");
        Body(player, 4f);
        Box(player, 0.8f, 1f, false);
        Anim(player);
        Sprite(player);
        Add<SpriteSwapper>(player);
        // GroundCheck sits 0.5 below the centre, at y 1.8, the ground surface. Menu and Player
        // look up both children by these exact names.
        Child(player, "GroundCheck", 0f, -0.5f);
        Child(player, "DustSpawn", 0.3f, -0.5f);
        return player;
    }

    /// <summary>The foreground strip: two tiles whose sprites change with the area.</summary>
    static GameObject Foreground()
    {
        GameObject foreground = Obj("Foreground", 0f, 1f);
        Sprite(Child(foreground, "Tile1"));
        // Tile2 is 20 to the right, matching the tileSize of 20 that both foreground scrollers are
        // given.
        Sprite(Child(foreground, "Tile2", 20f, 0f));
        return foreground;
    }

    static AudioSource Audio(GameObject go, float length)
    {
        var a = Add<AudioSource>(go);
        // Each source gets its own clip whose length is the given seconds.
        a.clip = new AudioClip { length = length };
        return a;
    }

    static Sprite[] Sprites(params string[] names)
    {
        var sprites = new Sprite[names.Length];
        for (int i = 0; i < names.Length; i++) sprites[i] = new Sprite { name = names[i] };
        return sprites;
    }

    // ---------------------------------------------------------------- scene 0, boot

    static void Boot()
    {
        // Boot's components all share the GameData object, and they are added in a set order.
        GameObject data = Obj("GameData");
        // Unity's serializer gives the inspector's ScoreData field an instance; the cloud load writes into it.
        Add<PersistentData>(data).data = new ScoreData();
        // Sign-in and the cloud answer first, so the sound settings below read the loaded data.
        Add<GameCenterController>(data);
        Add<GooglePlayServicesSystems>(data);
        Add<AudioController>(data);
        // 6 songs, then the 20 effects in AudioController's order.
        for (int i = 0; i < 6; i++) Audio(data, 60f);
        // Lengths are in seconds; there must be 20 of them to follow the 6 songs.
        float[] effects = { .5f, 1f, .3f, .2f, .3f, .3f, .3f, .5f, 1f, .5f, 1.5f, .3f, .3f, 1f, 2f, .5f, 1f, .5f, 1.5f, .5f };
        foreach (float length in effects) Audio(data, length);
        Add<SpritePaletteSetter>(data);
        Add<GMLogin>(data);

        // PopUpManager has its own object with DontDestroy, and its five fields are wired to
        // children built here.
        GameObject popUp = Obj("PopUpManager");
        PopUpManager popUps = Add<PopUpManager>(popUp);
        Add<DontDestroy>(popUp);
        popUps.title = Add<Text>(Child(popUp, "PopUpTitle"));
        popUps.message = Add<Text>(Child(popUp, "PopUpMessage"));
        popUps.okButton = Add<Image>(Child(popUp, "PopUpOK"));
        popUps.yesButton = Add<Image>(Child(popUp, "PopUpYes"));
        popUps.noButton = Add<Image>(Child(popUp, "PopUpNo"));
    }

    // ---------------------------------------------------------------- scene 1, main menu

    static void Menu()
    {
        GameObject ui = Obj("UIManager");
        LoadLevel loadLevel = Add<LoadLevel>(ui);
        Label("BossInstructions", "Choose a boss to start from");
        // The rank label starts out hidden.
        loadLevel.bossRankText = Label("BossRank");
        loadLevel.bossRankText.enabled = false;

        for (int i = 1; i <= NumOfBosses; i++)
        {
            GameObject button = Obj("Boss" + i);
            // The buttons sit at x = i × 100, from 100 to 500. Each one's assignedPosition repeats
            // its anchoredPosition, while all five share newPosition (0, 200).
            Add<RectTransform>(button).anchoredPosition = new Vector2(i * 100f, 0f);
            BossUnlock unlock = Add<BossUnlock>(button);
            unlock.bossNumber = i;
            unlock.assignedPosition = new Vector2(i * 100f, 0f);
            unlock.newPosition = new Vector2(0f, 200f);
            Add<Text>(Child(button, "Text"));
            Add<Image>(Child(button, "Lock"));
        }

        Ground();
        // This is the same position the game's PlayerCamera uses.
        GameObject camera = Obj("MainCamera", 6f, 5.625f, "MainCamera");
        Add<Camera>(camera);
        Add<setCameraSizeMM>(camera);

        GameObject player = Runner("MMPlayer");
        ArcherControllerMM archer = Add<ArcherControllerMM>(player);
        // Finds the children that Runner created, by name.
        archer.groundCheck = player.transform.FindChild("GroundCheck");
        archer.dCloudSpawn = player.transform.FindChild("DustSpawn").gameObject;
        archer.groundRadius = 0.2f;
        // 1 << 8 = 256, so only the Ground layer counts as ground.
        archer.whatIsGround = 1 << GroundLayer;
        archer.jumpHeight = 12f;
        archer.dustCloud = Effect("DustCloud", 0.5f);
        // The menu arrow's stuck copy scrolls with ScrollAcrossMM and has no collider or
        // DestroyEverything, unlike the game's.
        GameObject arrow = Prefab("Arrow", "Projectile");
        Body(arrow, 1f);
        Box(arrow, 0.3f, 0.1f);
        Sprite(arrow);
        GameObject stuck = Prefab("StuckArrow");
        Sprite(stuck);
        Scroll<ScrollAcrossMM>(stuck, 8f);
        Add<CreateArrowAtImpactMM>(arrow).arrow = stuck;
        archer.projectile = arrow;

        ScrollForegroundMM scroll = Add<ScrollForegroundMM>(Foreground());
        // This speed of 8 is the same one given to the stuck arrows and the scrolling obstacles.
        scroll.scrollSpeed = 8f;
        scroll.tileSize = 20f;
        scroll.areas = Sprites("Grass", "Desert", "Snow");
        // Scroll returns the component, so its gameObject is what gets the sprite.
        Sprite(Scroll<ScrollAcrossMM>(Obj("Hills", 0f, 3f), 1f).gameObject);

        // The jar is tagged PowerJar, the same tag the game's jar pickup uses.
        GameObject jar = Obj("MenuJar", 8f, 2.3f, "PowerJar");
        Box(jar, 0.6f, 0.6f);
        Sprite(jar);
        Scroll<ScrollAcrossMM>(jar, 3f);

        SettingsMenu();
        Add<PJarCountMM>(Label("Diamonds").gameObject);
        Add<DisplayHighScore>(Label("HighScore").gameObject);
        GameObject bundle = Icon("BundleButton").gameObject;
        Add<Button>(bundle);
        Add<BundleDisable>(bundle);
        GameObject canvas = Obj("Canvas");
        Add<CanvasScaler>(canvas);
        // Both CanvasScaler and CanvasScalar go on the same Canvas object.
        Add<CanvasScalar>(canvas);
        GameObject exit = Obj("Exit");
        Box(exit, 1f, 1f);
        Add<ExitGame>(exit);
        CloudLayers();
    }

    static void SettingsMenu()
    {
        // Menu and Game share this builder. The two banner children have their own animators,
        // found under these names.
        GameObject settings = Obj("SettingsMenu");
        Anim(settings);
        Anim(Child(settings, "UpperBanner"));
        Anim(Child(settings, "LowerBanner"));
        Add<NextSetting>(settings);
    }

    static void CloudLayers()
    {
        // Four layers stacked from y 9 to 10.5, half a unit apart.
        Sprite(Add<CL1>(Obj("CloudLayer1", 0f, 9f)).gameObject);
        Sprite(Add<CL2>(Obj("CloudLayer2", 0f, 9.5f)).gameObject);
        Sprite(Add<CL3>(Obj("CloudLayer3", 0f, 10f)).gameObject);
        Sprite(Add<CL4>(Obj("CloudLayer4", 0f, 10.5f)).gameObject);
    }

    // ---------------------------------------------------------------- scene 2, the game

    static void Game()
    {
        Ground();
        GameObject camera = Obj("PlayerCamera", 6f, 5.625f, "MainCamera");
        Add<Camera>(camera);
        Add<setCameraSize>(camera);

        // The aiming circle: a touch that begins on it starts a shot.
        GameObject circle = Obj("ProjectileCircle", 2f, 9f);
        // Layer 9 gives the mask 512 that the game archer tests touches against.
        circle.layer = CircleLayer;
        Add<CircleCollider2D>(circle).radius = 1.2f;
        // GetComponent returns the collider added just above, so the circle becomes a trigger.
        circle.GetComponent<CircleCollider2D>().isTrigger = true;

        // At x −14, this 30-high trigger spans y −10 to 20. A gravity scale of 0 keeps it in
        // place, and it carries the Destroy tag.
        GameObject edge = Obj("DestroyTrigger", -14f, 5f, "Destroy");
        Box(edge, 1f, 30f);
        Body(edge, 0f);

        Player();

        Add<Score>(Obj("Score"));
        Add<liveScore>(Label("LiveScore", "0", "TextColor").gameObject);
        Add<BonusMultiplier>(Label("Multiplier").gameObject);
        Add<showBonusPoints>(Label("BonusPoints").gameObject);
        Add<HighScore1>(Obj("HighestScore1"));
        Add<DisplayHighScore>(Label("HighScoreText", "0", "TextColor").gameObject);
        Add<PJarCount>(Label("Diamonds").gameObject);
        Add<SetColor>(Label("PauseTitle", "Paused").gameObject).color = SwapIndex.LowLight;

        Spawner();

        GameObject ui = Obj("UIManager");
        Add<PauseGame>(ui);
        Add<ShowAds>(ui);
        GameObject menu = Obj("Menu");
        Anim(menu, false);
        Add<Canvas>(menu);
        SettingsMenu();
        Anim(Obj("MenuBtn"), false);
        Anim(Obj("RetryBtn"), false);
        Anim(Obj("Warning"), false);
        GameObject countdown = Obj("Countdown");
        Sprite(countdown, false);
        Anim(countdown, false);
        GameObject pause = Obj("Pause");
        Add<Image>(Child(pause, "Image"));
        foreach (string name in new[] { "Close", "Jump", "Heart1", "Heart2", "Heart3", "ArrowCount1", "ArrowCount2", "ArrowCount3" }) Icon(name);
        HighlightArrow highlight = Add<HighlightArrow>(Icon("ArrowIcon").gameObject);
        highlight.normal = new Sprite { name = "Arrow" };
        highlight.explosive = new Sprite { name = "ExplosiveArrow" };
        Add<Slider>(Obj("BossMap"));
        // The Time slider runs from 0 to 5.
        Add<Slider>(Obj("Time")).maxValue = 5f;
        Sprite(Obj("EffectScreen"), false);
        // White with alpha 0, so the flash screen starts out invisible.
        Sprite(Add<ExplodeFlash>(Obj("LightScreen")).gameObject).color = new Color(1f, 1f, 1f, 0f);
        Text bubble = Label("TxtBubTxt");
        Add<EndGameText>(bubble.gameObject);
        // Quote gets both copyText and its own Text component.
        Add<copyText>(Child(bubble.gameObject, "Quote")).gameObject.AddComponent<Text>();
        // Both continue panels start at x 1000.
        Add<RectTransform>(Obj("ContinuePanel")).anchoredPosition = new Vector2(1000f, 0f);
        Add<RectTransform>(Obj("ContinueNoAdPanel")).anchoredPosition = new Vector2(1000f, 0f);

        GameObject powerUps = Obj("PowerUps");
        Icon("TriArrows");
        // The tutorial prompts sit at y −80.
        foreach (string name in new[] { "Phone", "Right", "Left", "DontJump", "CheckMark" }) Sprite(Obj(name, 0f, -80f));
        GameObject jumpCheck = Obj("JumpCheck", -1f, 4.6f, "JumpCheck");
        // JumpCheck's trigger at (−1, 4.6) starts disabled.
        Box(jumpCheck, 1f, 0.4f).enabled = false;
        // This depends on Player having run earlier, since Find returns null for a name that is
        // not in the scene.
        Add<PowerUpController>(powerUps).shieldBubble = Sprite(Child(GameObject.Find("Player"), "ShieldBubble"), false);

        Scenery();
    }

    static void Player()
    {
        GameObject player = Runner("Player");
        ArcherController archer = Add<ArcherController>(player);
        archer.groundCheck = player.transform.FindChild("GroundCheck");
        archer.dCloudSpawn = player.transform.FindChild("DustSpawn").gameObject;
        archer.groundRadius = 0.2f;
        archer.whatIsGround = 1 << GroundLayer;
        // 1 << 9 = 512, the ProjectileCircle's layer.
        archer.projectileCircleLayer = 1 << CircleLayer;
        archer.jumpHeight = 12f;
        // Ten trajectory dots are used, each from the Dot prefab.
        archer.numOfTrajectoryPoints = 10;
        archer.numOfBosses = NumOfBosses;
        archer.trajAdj = 0.6f;
        archer.dustCloud = Effect("DustCloud", 0.5f);
        GameObject dot = Prefab("Dot");
        Sprite(dot);
        archer.trajectoryPathPrefab = dot;

        GameObject arrow = Prefab("Arrow", "Projectile");
        Body(arrow, 1f);
        Box(arrow, 0.3f, 0.1f);
        Sprite(arrow);
        // Unlike the menu's, the stuck arrow here gets a collider, scrolls with ScrollAcross and
        // has DestroyEverything.
        CreateArrowAtImpact impact = Add<CreateArrowAtImpact>(arrow);
        GameObject stuck = Prefab("StuckArrow");
        Sprite(stuck);
        Box(stuck, 0.1f, 0.1f);
        Scroll<ScrollAcross>(stuck, 8f);
        Add<DestroyEverything>(stuck);
        impact.arrow = stuck;
        impact.arrowDust = Effect("ArrowDust", 0.5f);
        archer.projectile = arrow;
    }

    static GameObject Scrolling(string name, string tag = null)
    {
        // Every scrolling prefab moves at 8 and has DestroyEverything. Callers change the speed
        // afterwards where needed, as for the cloud.
        GameObject go = Prefab(name, tag);
        Scroll<ScrollAcross>(go, 8f);
        Add<DestroyEverything>(go);
        return go;
    }

    static void TutTrigger(GameObject parent, string name, float x, float y, float height)
    {
        // Makes a trigger 0.5 wide and the given height, tagged TutTrigger, at the given offset
        // from its parent.
        Box(Child(parent, name, x, y, "TutTrigger"), 0.5f, height);
    }

    static GameObject PowerUp(string name, string tag)
    {
        GameObject go = Scrolling(name, tag);
        Box(go, 0.8f, 0.8f);
        Sprite(go);
        return go;
    }

    static void Spawner()
    {
        // Enemies are spawned from here, at x 22.
        CreateEnemy spawner = Add<CreateEnemy>(Obj("Obstacle", 22f, 0f));

        GameObject mine = Scrolling("Mine");
        Anim(mine);
        // The mine's root is untagged; its MineBody child carries the Enemy tag and the collider.
        GameObject mineBody = Child(mine, "MineBody", 0f, 0f, "Enemy");
        Box(mineBody, 0.8f, 0.8f);
        Sprite(mineBody);
        Add<MineScript>(mineBody);
        TutTrigger(mine, "TutMine", -4f, 0f, 4f);
        spawner.obstacleJump = mine;

        GameObject floating = Scrolling("FloatingLaser");
        Anim(floating);
        Sprite(floating);
        // The 1 × 2 trigger is centred 6 units left of the laser.
        Box(floating, 1f, 2f, true, -6f, 0f);
        FloatingLaser floatingLaser = Add<FloatingLaser>(floating);
        floatingLaser.assignedPosition = new Vector2(0f, 4.2f);
        GameObject laser = Child(floating, "Laser", 0f, -0.6f, "Enemy");
        // The laser's collider, sprite and animator all start off.
        Box(laser, 0.6f, 0.3f).enabled = false;
        Sprite(laser, false);
        Anim(laser, false);
        floatingLaser.laser = laser;
        TutTrigger(floating, "TutLaser", -5f, 0f, 4f);
        spawner.slideObstacle = floating;

        GameObject gate = Scrolling("Gate", "Enemy");
        // The gate's 2-high box is centred 1.2 below its origin.
        Box(gate, 0.5f, 2f, true, 0f, -1.2f);
        Sprite(gate);
        TutTrigger(gate, "TutGate", -4f, 0f, 8f);
        spawner.hurdle = gate;

        GameObject chassis = Scrolling("PoweredLaserChassis");
        Anim(chassis);
        // The root's own collider meets the edge trigger, so that its DestroyEverything removes it.
        Box(chassis, 1f, 1f);
        GameObject powered = Child(chassis, "PoweredLaser");
        Anim(powered);
        Sprite(powered);
        Box(powered, 1f, 1f);
        Add<PoweredLaser>(powered);
        GameObject beam = Child(powered, "Beam", 0f, -2.5f, "Enemy");
        // With the beam at −2.5 and 5 high, it reaches from the powered laser down to 5 below it.
        Box(beam, 0.3f, 5f);
        Sprite(beam);
        Anim(beam);
        // The tag is spelled "Retical", the same spelling used on the target box and bosses.
        Sprite(Child(powered, "Reticle", 0f, 0f, "Retical"), false);
        TutTrigger(chassis, "TutPLaser", -6f, -3f, 8f);
        spawner.poweredLaser = chassis;

        GameObject target = Scrolling("TargetBox");
        Anim(target);
        Box(target, 1f, 1f);
        GameObject box = Child(target, "Box", 0f, 0f, "Target");
        Add<CircleCollider2D>(box).isTrigger = true;
        Sprite(box);
        GameObject diamond = Prefab("Diamond");
        Sprite(diamond);
        Add<AddDBounce>(diamond);
        Add<DBoxScript>(box).diamond = diamond;
        Sprite(Child(target, "Retical", 0f, 0f, "Retical"), false);
        TutTrigger(target, "TutTarget", -7f, -4f, 10f);
        spawner.target = target;

        // Each power-up is told apart by its tag; PowerJar uses the same string for both name and
        // tag.
        GameObject jar = PowerUp("PowerJar", "PowerJar");
        spawner.powerJar = jar;
        spawner.shield = PowerUp("ShieldPowerUp", "Shield");
        spawner.triArrow = PowerUp("TriArrowsPowerUp", "TriArrows");
        spawner.speedWarp = PowerUp("WarpPowerUp", "Warp");
        spawner.laserOff = PowerUp("LasersOffPowerUp", "LasersOff");
        spawner.magnet = PowerUp("DiamondsPowerUp", "250Diam");
        spawner.bomber = Bomber();
    }

    static GameObject Bomber()
    {
        // The bomb is tagged HitBomb, the tag the boss wall's bombs also carry.
        GameObject bomb = Prefab("BomberBomb", "HitBomb");
        Body(bomb, 1f);
        Box(bomb, 0.4f, 0.4f);
        Sprite(bomb);
        Add<DestroyEverything>(bomb);
        Add<Bomb>(bomb).explosion = Effect("Explosion", 0.5f);

        GameObject bomber = Prefab("Bomber");
        Body(bomber, 0f);
        // A thin trigger under the bomber: the archer enters it when the bomber is over it, and the bomb falls on it.
        Box(bomber, 0.1f, 6f, true, 0f, -2.5f);
        Sprite(bomber);
        Anim(bomber);
        Add<DestroyEverything>(bomber);
        Add<Bomber>(bomber).bomb = bomb;
        return bomber;
    }

    static void Scenery()
    {
        ScrollForeground scroll = Add<ScrollForeground>(Foreground());
        scroll.scrollSpeed = 8f;
        scroll.tileSize = 20f;
        scroll.areas = Sprites("Grass", "Desert", "Snow");

        GameObject cloud = Scrolling("Cloud", "Cloud");
        // This replaces the 8 that Scrolling set, so clouds drift slower.
        cloud.GetComponent<ScrollAcross>().scrollSpeed = 1f;
        Box(cloud, 2f, 1f);
        Sprite(cloud);
        SpawnClouds clouds = Add<SpawnClouds>(Obj("Clouds", 24f, 9f));
        // All four cloud slots point to the one cloud prefab.
        clouds.cloud1 = clouds.cloud2 = clouds.cloud3 = clouds.cloud4 = cloud;
        SpawnCloudsL low = Add<SpawnCloudsL>(Obj("LowClouds", 24f, 0f));
        // The low spawner's six slots likewise share it.
        low.cloud1 = low.cloud2 = low.cloud3 = low.cloud4 = low.cloud5 = low.cloud6 = cloud;
        CloudLayers();

        BackgroundProps props = Add<BackgroundProps>(Obj("Props", 24f, 2.5f));
        GameObject[] areaProps = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject prop = Prefab("Area" + (i + 1) + "Prop");
            Scroll<ScrollAcross>(prop, 8f);
            Box(prop, 1f, 1f);
            Sprite(prop);
            Anim(prop);
            Add<DestroyProps>(prop);
            areaProps[i] = prop;
        }
        // Only the third area's prop gets SnowMelt.
        Add<SnowMelt>(areaProps[2]);
        // All six prop slots in each area share one prefab per area.
        props.area1Prop1 = props.area1Prop2 = props.area1Prop3 = props.area1Prop4 = props.area1Prop5 = props.area1Prop6 = areaProps[0];
        props.area2Prop1 = props.area2Prop2 = props.area2Prop3 = props.area2Prop4 = props.area2Prop5 = props.area2Prop6 = areaProps[1];
        props.area3Prop1 = props.area3Prop2 = props.area3Prop3 = props.area3Prop4 = props.area3Prop5 = props.area3Prop6 = areaProps[2];

        GameObject night = Obj("NightSky", 6f, 8f);
        Sprite(night);
        Anim(night);
        dayToNight fade = Add<dayToNight>(night);
        // dayToNight is wired to two objects built here: the lamp light and the mid background.
        fade.lampLight = Obj("LampLight", 4f, 3f);
        Sprite(fade.lampLight);
        fade.midBack = Obj("MidBack", 6f, 4f);
        Sprite(fade.midBack);
        GameObject day = Obj("DayBack", 6f, 6f);
        Sprite(day);
        Anim(day);
        Add<FadeOutForNight>(day);
        GameObject haze = Obj("SnowHaze", 6f, 5f);
        Sprite(haze);
        Anim(haze);
        Add<SnowHaze>(haze);
        GameObject butterfly = Obj("Butterfly", 3f, 1.5f);
        Body(butterfly, 0f);
        Sprite(butterfly);
        Add<btrFlyFlying>(butterfly);
    }

    // ---------------------------------------------------------------- resources: the boss levels

    static GameObject Boss(int level)
    {
        // Each level gets its own boss prefab, tagged Boss.
        GameObject boss = Prefab("BossLevel" + level, "Boss");
        Anim(boss);
        Sprite(boss);
        Box(boss, 2f, 2f);
        Sprite(Child(boss, "Retical", 0f, 0f, "BossRetical"), false);
        Sprite(Child(boss, "BossHealthBar", 0f, 1.5f));
        BossLevel1Script script = Add<BossLevel1Script>(boss);
        // The first three bar sprites are reused for the drone's health bar below.
        Sprite[] bars = Sprites("Bar1", "Bar2", "Bar3", "Bar4", "Bar5", "Bar6", "BarEmpty", "BarTransition");
        script.bar1 = bars[0];
        script.bar2 = bars[1];
        script.bar3 = bars[2];
        script.bar4 = bars[3];
        script.bar5 = bars[4];
        script.bar6 = bars[5];
        script.barEmpty = bars[6];
        script.barTransition = bars[7];
        script.health = 6;
        script.startPosition = new Vector2(14f, 2.8f);
        script.assignedPosition = new Vector2(8f, 2.8f);
        // Attack1's volleys start at this world point; the alternate attack of every fifth level
        // (BossAttack5's Fire) adds it to the boss's position, so there it is just in front of the boss.
        script.projectileLaunch = level % 5 == 0 ? new Vector2(-1.5f, 0f) : new Vector2(7f, 3f);
        script.attackAngle = 0f;
        // Both attack speeds are negative, from −10 to −8, so the shots travel leftward.
        script.attackSpeedMax = -10f;
        script.attackSpeedMin = -8f;
        script.unhideTime = 3f;
        script.headShow = 0.5f;
        script.shotDelay = 0.3f;
        script.reloadDelay = 0.5f;
        script.rounds = 3;
        // Integer division makes levels 1 and 2 give 1 simultaneous attack, and levels 3 to 5 give
        // 2.
        script.simAttacks = 1 + level / 3;

        // This one explosion prefab is shared by the bullet, the drone and the four wall bombs.
        GameObject explosion = Effect("Explosion", 0.5f);
        GameObject bullet = Prefab("BossBullet", "Enemy");
        // Fire gives no speed: the bullet comes at the archer as the obstacles scroll. Attack1 sets its own.
        Body(bullet, 0f).velocity = new Vector2(-8f, 0f);
        Box(bullet, 0.4f, 0.2f);
        Sprite(bullet);
        Add<DestroyEverything>(bullet);
        Add<CreateExplosion>(bullet).explosion = explosion;
        script.projectile = bullet;

        GameObject drone = Prefab("Drone");
        Anim(drone);
        Sprite(drone);
        Box(drone, 1f, 0.6f);
        Anim(Child(drone, "LaserBeam"));
        Box(Child(drone, "HurtBox"), 1f, 0.6f);
        // The HitBox has width 0 and starts disabled.
        Box(Child(drone, "HitBox", -4f, -3f, "Enemy"), 0f, 0.1f).enabled = false;
        Sprite(Child(drone, "DroneHealth", 0f, 0.8f));
        DroneController droneController = Add<DroneController>(drone);
        droneController.explosion = explosion;
        droneController.bar1 = bars[0];
        droneController.bar2 = bars[1];
        droneController.bar3 = bars[2];
        script.rocket = drone;

        if (level == 3)
        {
            // Level 3's barrel slot holds a full bomber built by Bomber; the other levels get a
            // plain barrel.
            script.barrel = Bomber();
        }
        else
        {
            GameObject barrel = Prefab("Barrel", "Enemy");
            Body(barrel, 0f);
            Box(barrel, 0.8f, 0.8f);
            Sprite(barrel);
            Add<DestroyEverything>(barrel);
            Add<EnemyHealth>(barrel);
            script.barrel = barrel;
        }

        GameObject wall = Prefab("BossWall");
        Add<DestroyEverything>(wall);
        Add<BossWall>(wall);
        for (int i = 1; i <= 4; i++)
        {
            // The four bombs are stacked at y 1 to 4 on the wall.
            GameObject bomb = Child(wall, "Bomb" + i, 0f, i, "HitBomb");
            Box(bomb, 0.6f, 0.6f);
            Sprite(bomb);
            Add<Bomb>(bomb).explosion = explosion;
        }
        script.missiles = wall;

        GameObject flash = Prefab("FlashExplosion");
        Anim(flash, false);
        // Five flashes at x 0, 0.3, 0.6, 0.9 and 1.2, each with its animator off.
        for (int i = 0; i < 5; i++) Anim(Child(flash, "Flash" + i, i * 0.3f, 0f), false);
        Add<BossExplosion>(flash);
        script.flashExplosion = flash;
        return boss;
    }
}
