/*
 * Builds the whole game scene in code and registers a factory for each prefab path the scripts
 * load. Load clears the scene with Engine.NewScene, registers the factories, creates every object,
 * and only then calls Engine.LoadScene. MakeScene creates the singleton objects first and then the
 * two canvases. MakeMenu and MakeGame each receive the other canvas so their handlers can switch
 * between them, and MakeGame also fills the GameObjects component's references. Public Inspector
 * fields are assigned directly and private ones through Build.Set, which throws
 * MissingFieldException when a name is absent. Button clicks are wired with onClick.AddListener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The game's scene and prefabs, made in code: the singletons, the menu canvas (shown) and the
/// game canvas (hidden until Play), every Inspector field the scripts read and the buttons the
/// Inspector wires. Prefabs are registered under the Resources paths the scripts load. Art is
/// blank.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Each name becomes the prefab path "prefabs/FruitsPrefab/" plus the name, and its factory
    /// adds Fruit and Inflator. Lookup is by exact string, so these spellings have to match the
    /// paths the scripts ask for.
    /// </summary>
    public static readonly string[] FruitNames = { "Apple", "Banana", "Cocunut", "Dragonfruit", "Kewi", "Orange", "Pineapple", "Watermelon" };
    /// <summary>
    /// Power-ups are registered in the same folder as the fruits, but as bare thrown bodies with no
    /// Fruit or Inflator component.
    /// </summary>
    public static readonly string[] PowerUpNames = { "inflator", "Freeze", "BonusArrow", "Laser", "EvilPumpkin", "timerfruit", "Tomato" };

    /// <summary>Placeholder physics: thrown fruit rises into the lower part of the screen and falls back.</summary>
    public const float FruitMass = 0.25f, FruitGravityScale = 40f, FruitRadius = 40f;

    /// <summary>The bow's pivot in world pixels once it has slid in, and its full pull.</summary>
    public static readonly Vector2 BowPivot = new Vector2(-444, -150);
    /// <summary>
    /// MakeBow puts the maximumhold marker this far behind the pivot, at x -80 under it.
    /// </summary>
    public const float FullPull = 80f;

    public static void Load()
    {
        Engine.NewScene();
        RegisterPrefabs();
        MakeScene();
        // Runs only after every object, field and listener is in place.
        Engine.LoadScene();
    }

    static void MakeScene()
    {
        // Singletons whose Awake or Start others call into come first.
        Node("SaveAndLoad", null, 0, 0, typeof(SaveAndLoad));
        Node("Advertis", null, 0, 0, typeof(Advertis)).tag = "Advertis";
        Node("Native", null, 0, 0, typeof(Native));
        Node("GameState", null, 0, 0, typeof(GameState));
        GameObjects gameObjects = Node("GameObjects", null, 0, 0).AddComponent<GameObjects>();
        GameObject audio = Node("AudioHandler", null, 0, 0);
        // Adds one AudioSource per clip name, in the order button, arrow, splash, upgrade, all
        // before AudioHandler is added to the same object.
        foreach (string clip in new[] { "button", "arrow", "splash", "upgrade" })
            audio.AddComponent<AudioSource>().clip = new AudioClip(clip);
        audio.AddComponent<AudioHandler>();
        Node("FruitEmitter", null, 0, 0, typeof(FruitEmitter));
        Node("FruitsPowerUps", null, 0, 0, typeof(FruitsPowerUps));
        GameObject makers = Node("PowerupsAndPumpkinMakers", null, 0, 0);
        // Adds five maker components to a single object. The emitter is given that container
        // object, not the components themselves.
        for (int i = 0; i < 5; i++) makers.AddComponent<PowerupsAndPumpkinMaker>();
        Node("PowerUpsAndPumpkinEmitter", null, 0, 0).AddComponent<PowerUpsAndPumpkinEmitter>().FruitEmitterComponentsContainer = makers;
        Node("ScoreHelper", null, 0, 0, typeof(ScoreHelper));
        Node("TextHandler", null, 0, 0, typeof(TextHandler));
        WorldBGData bgData = Node("WorldBGData", null, 0, 0).AddComponent<WorldBGData>();
        // The four world sprites match the four worlds that MakeWorldShop lays out.
        bgData.sprite1 = new Sprite("world1");
        bgData.sprite2 = new Sprite("world2");
        bgData.sprite3 = new Sprite("world3");
        bgData.sprite4 = new Sprite("world4");
        Node("achivemnt", null, 0, 0, typeof(achivemnt));
        // The camera object carries ShakeEffect, so a shake moves this object.
        Node("MainCamera", null, 0, 0, typeof(ShakeEffect));

        GameObject menuCanvas = UI("MenuCanvas", null, 0, 0);
        GameObject gameCanvas = UI("GameCanvas", null, 0, 0);
        MakeMenu(menuCanvas, gameCanvas);
        MakeGame(gameCanvas, menuCanvas, gameObjects);
        // The game canvas is hidden only after MakeGame has filled it, so all of its children go
        // hidden together with their parent.
        gameCanvas.SetActive(false);
    }

    /// <summary>
    /// Builds the menu canvas. The Menu component sits on the canvas and holds both canvases, its
    /// buttons, the popups and the dimming panels. Most pieces carry a TransitionHandler.
    /// </summary>
    static void MakeMenu(GameObject canvas, GameObject gameCanvas)
    {
        Transform c = canvas.transform;
        // The tag matters here: MakeWorldShop finds this object with FindGameObjectWithTag, so the
        // background must exist before MakeWorldShop runs.
        Image("Background", c, 0, 0).tag = "WorldBackGround";
        Menu menu = canvas.AddComponent<Menu>();
        menu.MenuCanvasParent = canvas;
        menu.GamePlayCanvasParent = gameCanvas;
        menu.gameLogo = Image("Logo", c, 0, 500, 1f, typeof(TransitionHandler));
        menu.playBtn = Button("Play", c, 0, -581, "PLAY", typeof(TransitionHandler));
        menu.achievementBtn = Button("Achievements", c, -250, -572, "ACHIEVEMENTS", typeof(TransitionHandler));
        menu.shopBtn = Button("Shop", c, 250, -572, "SHOP", typeof(TransitionHandler));
        menu.leaderBoardBtn = Button("Leaderboard", c, 500, -270, "LEADERBOARD", typeof(TransitionHandler));
        menu.freeCoinsBtn = Button("FreeCoins", c, -500, -270, "FREE COINS", typeof(TransitionHandler));
        menu.settingsBtn = Button("Settings", c, -560, 600, "SETTINGS", typeof(TransitionHandler));
        // The label is null, so Button adds no Text child. The two icons are the button's children
        // instead, and the off icon starts hidden.
        GameObject sound = Button("Sound", c, 560, 600, null, typeof(TransitionHandler));
        menu.soundbtn = sound;
        SoundToggler toggler = sound.AddComponent<SoundToggler>();
        toggler.on_img = Image("SoundOnIcon", sound.transform, 560, 600);
        toggler.off_img = Image("SoundOffIcon", sound.transform, 560, 600);
        toggler.off_img.SetActive(false);
        // Clicking calls SoundToggler.togglesound, which is the only listener wired here.
        sound.GetComponent<Button>().onClick.AddListener(toggler.togglesound);

        // Called after the tagged background exists, which its final lookup needs.
        MakeWorldShop(c);

        // Starts fully transparent (alpha 0) and inactive. Player.Item skips images below alpha
        // 0.01, so it is never listed even when shown.
        GameObject dimmer = Image("Dimmer", c, 0, 0, 0f, typeof(TransitionHandler));
        dimmer.SetActive(false);
        menu.BlackscreenforWindows = dimmer;

        GameObject popups = UI("Popups", c, 0, 0, typeof(TransitionHandler));
        menu.PopupsContainer = popups;
        Transform p = popups.transform;

        // Node sets world positions, not local ones, so the children below are placed at 897 plus
        // or minus an offset to sit relative to the popup.
        GameObject settings = Image("SettingsPopup", p, 0, 897, 1f, typeof(TransitionHandler));
        SettingPopupHandler settingsHandler = settings.AddComponent<SettingPopupHandler>();
        menu.SettingsPopup = settings;
        Label("SettingsTitle", settings.transform, 0, 897 + 200, "Settings");
        settingsHandler.vibrateBtn = Button("Vibrate", settings.transform, 0, 897 + 100, "Vibrate On", typeof(Vibrate_toggle));
        settingsHandler.resetdata = Button("Reset", settings.transform, 0, 897 + 20, "Reset");
        settingsHandler.tutorial = Button("Tutorial", settings.transform, 0, 897 - 60, "Tutorial");
        settingsHandler.dropmailBtn = Button("DropMail", settings.transform, 0, 897 - 140, "Drop mail");
        settingsHandler.close_btn = Button("SettingsClose", settings.transform, 250, 897 + 200, "X");
        // Clicking close also calls Menu.inactivateBlackScreenForWindows.
        settingsHandler.close_btn.GetComponent<Button>().onClick.AddListener(menu.inactivateBlackScreenForWindows);

        GameObject freeCoins = Image("FreeCoinsPopup", p, 0, 0, 1f, typeof(TransitionHandler));
        FreecoinsPopUpHandler freeCoinsHandler = freeCoins.AddComponent<FreecoinsPopUpHandler>();
        menu.FreecoinsPopUp = freeCoins;
        Label("FreeCoinsTitle", freeCoins.transform, 0, 200, "Free coins");
        freeCoinsHandler.watchVideoBtn = Button("WatchVideo", freeCoins.transform, 0, 100, "Watch a video");
        freeCoinsHandler.rateUsBtn = Button("RateUs", freeCoins.transform, 0, 0, "Rate us");
        freeCoinsHandler.fbBtn = Button("LikeFacebook", freeCoins.transform, 0, -100, "Like on Facebook");
        freeCoinsHandler.close_btn = Button("FreeCoinsClose", freeCoins.transform, 250, 200, "X");
        // Rate and Facebook clicks go to Menu methods. Watch-video and close get no listener here.
        freeCoinsHandler.rateUsBtn.GetComponent<Button>().onClick.AddListener(menu.rateUs);
        freeCoinsHandler.fbBtn.GetComponent<Button>().onClick.AddListener(menu.LikeOnFacebook);
        // This popup starts inactive, unlike the settings popup, which stays active at its raised
        // position.
        freeCoins.SetActive(false);

        GameObject exit = Image("ExitConfirm", p, 0, 0);
        ConfirmHandler confirm = exit.AddComponent<ConfirmHandler>();
        // The confirm panel's panelParent is its own object, and it starts active at the origin.
        confirm.panelParent = exit;
        Label("ExitQuestion", exit.transform, 0, 80, "Do you want to exit?");
        confirm.YesBtn = Button("Yes", exit.transform, -120, -60, "Yes");
        confirm.NoBtn = Button("No", exit.transform, 120, -60, "No");

        GameObject genericLayer = UI("GenericPopupLayer", p, 0, 0);
        // The generic popup's dimmer is transparent and starts inactive, like the menu's dimmer.
        GameObject genericDim = Image("GenericBlackScreen", genericLayer.transform, 0, 0, 0f, typeof(TransitionHandler));
        genericDim.SetActive(false);
        GameObject generic = UI("GenericPopup", genericLayer.transform, 0, 0);
        GenericPopUPHandler genericHandler = generic.AddComponent<GenericPopUPHandler>();
        // The panel carries Transition, not TransitionHandler.
        Transform panel = Image("GenericPanel", generic.transform, 0, 0, 1f, typeof(Transition)).transform;
        genericHandler.blackScreen = genericDim;
        // The labels start empty; Player.Item omits empty texts until the handler fills them.
        // Upgrade and Ok share the position (0, -120).
        genericHandler.Tittle_text = Label("Title", panel, 0, 150, "").gameObject;
        genericHandler.Comment1_text = Label("Comment1", panel, 0, 60, "").gameObject;
        genericHandler.Comment2_text = Label("Comment2", panel, 0, 20, "").gameObject;
        genericHandler.Comment3_text = Label("Comment3", panel, 0, -20, "").gameObject;
        genericHandler.GenericText_object = Label("GenericText", panel, 0, 100, "").gameObject;
        genericHandler.Timerobject = Label("TimerText", panel, 0, 100, "").gameObject;
        genericHandler.UpgradeBtn = Button("Upgrade", panel, 0, -120, "Upgrade");
        genericHandler.OkBtn = Button("Ok", panel, 0, -120, "Ok");
        genericHandler.CloseBtn = Button("GenericClose", panel, 250, 150, "X");

        GameObject tutorialBackground = Image("TutorialBackground", c, 0, 0, 0.8f);
        tutorialBackground.SetActive(false);
        // The tutorial starts at y 1000. Its handler's TurorialTransitionHandler is the
        // TransitionHandler on this same object.
        GameObject tutorial = UI("Tutorial", c, 0, 1000, typeof(TransitionHandler));
        TutorialHandler tutorialHandler = tutorial.AddComponent<TutorialHandler>();
        tutorialHandler.blackbackground = tutorialBackground;
        tutorialHandler.tut_imgs = new[] { new Sprite("tutorial1"), new Sprite("tutorial2") };
        tutorialHandler.TurorialTransitionHandler = tutorial.GetComponent<TransitionHandler>();
        // Frames starts empty. A "prefabs/TutorialFrame" factory is registered in RegisterPrefabs.
        UI("Frames", tutorial.transform, 0, 1000);
        Button("LeftBtn", tutorial.transform, -560, 1000, "<");
        Button("RightBtn", tutorial.transform, 560, 1000, ">");

        // Created last among the menu canvas's children, fully opaque.
        menu.BlackPanelForFading = Image("FadePanel", c, 0, 0, 1f, typeof(TransitionHandler));
    }

    /// <summary>
    /// Builds the shop. WorldMap, on the world tab, keeps parallel lists in which index i always
    /// refers to world i+1. Each world's WorldBgGet gets the same label and image objects that go
    /// into those lists.
    /// </summary>
    static void MakeWorldShop(Transform c)
    {
        GameObject shop = UI("WorldShop", c, 0, -120);
        GameObject worldTab = Button("WorldTab", shop.transform, -250, -150, "Worlds");
        worldTab.tag = "World_Tab";
        GameObject coinsTab = Button("CoinsTab", shop.transform, 0, -150, "Coins");
        GameObject powerUpsTab = Button("PowerUpsTab", shop.transform, 250, -150, "Power-ups");
        WorldMap map = worldTab.AddComponent<WorldMap>();
        // The coins and power-up holders start hidden, while the worlds holder stays visible.
        map.CoinsTabParent = UI("CoinsTabParent", coinsTab.transform, 0, -50);
        map.powerUpsChildrenHolder = UI("PowerUpsHolder", powerUpsTab.transform, 0, -50);
        map.CoinsTabParent.SetActive(false);
        map.powerUpsChildrenHolder.SetActive(false);
        map.WorldChildrenHolder = UI("Worlds", shop.transform, 0, -50);
        map.unlockButtonSprite = new Sprite("unlocked");
        map.lockButtonSprite = new Sprite("locked");
        map.selectButtonSprite = new Sprite("selected");
        map.background = new List<Sprite>();
        map.buttons = new List<GameObject>();
        map.cost_text = new List<GameObject>();
        map.getitnow_text = new List<GameObject>();
        map.select_text = new List<GameObject>();
        map.select_Img = new List<GameObject>();
        map.getitnow_Btns = new List<GameObject>();
        map.backGround_btns = new List<GameObject>();
        map.coin_img = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            string n = "World" + (i + 1);
            // Gives x = -450, -150, 150, 450 for the four worlds.
            float x = -450 + 300 * i;
            Transform item = UI(n + "Item", map.WorldChildrenHolder.transform, x, -50).transform;
            GameObject button = Button(n, item, x, -50, null);
            WorldBgGet get = button.AddComponent<WorldBgGet>();
            get.index = i;
            get.bgBtn = new Sprite(n + "Button");
            map.buttons.Add(button);
            // Every world's buy button has the same name. Player.Tap picks the first one on
            // screen.
            map.getitnow_Btns.Add(Button("GetiteNowButton", item, x, -130, null));
            // Reads PlayerData.map_array[i], so that array needs at least four entries. Each
            // assignment inside Add sets the WorldBgGet field and the list entry to the same
            // object.
            map.cost_text.Add(get.cost_text = Label(n + "Cost", item, x, -10, PlayerData.map_array[i].ToString()).gameObject);
            map.getitnow_text.Add(get.getIt_now = Label(n + "GetItNow", item, x, -130, "GET IT NOW").gameObject);
            map.select_text.Add(get.selected = Label(n + "Select", item, x, -90, "SELECT").gameObject);
            map.select_Img.Add(get.tick_img = Image(n + "Tick", item, x + 60, -10));
            map.backGround_btns.Add(get.unlockModeBackground = Image(n + "Lock", item, x, -50));
            map.coin_img.Add(Image(n + "Coin", item, x - 60, -10));
            map.background.Add(new Sprite("world" + (i + 1)));
            // Each world button selects its own background through its WorldBgGet, whose index is
            // i.
            button.GetComponent<Button>().onClick.AddListener(get.clickedForSelectBg);
        }
        // Finds the menu background tagged in MakeMenu. Without that tag this lookup finds
        // nothing.
        map.worldBackround = GameObject.FindGameObjectWithTag("WorldBackGround");
    }

    /// <summary>
    /// Builds the hidden game canvas. GameLoop sits on the canvas, and the GamePlay container holds
    /// the tagged FruitsParent and the ObjectClassPool.
    /// </summary>
    static void MakeGame(GameObject canvas, GameObject menuCanvas, GameObjects gameObjects)
    {
        Transform c = canvas.transform;
        GameObject background = Image("GameBackground", c, 0, 0);
        GameObject gamePlay = UI("GamePlay", c, 0, 0);
        UI("FruitsParent", gamePlay.transform, 0, 0).tag = "FruitsParent";
        gamePlay.AddComponent<ObjectClassPool>();
        GameLoop loop = canvas.AddComponent<GameLoop>();
        loop.Parent = canvas;
        loop.GamePlay = gamePlay;
        loop.BgContainer = background;

        // The laser starts at the bow pivot, and its end marker is at x 640 on the same y. The
        // beam's linerenderer component gets that end marker as Centerpoint.
        GameObject laser = UI("Laser", c, BowPivot.x, BowPivot.y);
        laser.AddComponent<Laser>();
        GameObject laserEnd = UI("LaserEnd", laser.transform, 640, BowPivot.y);
        GameObject beam = Node("Beam", laser.transform, BowPivot.x, BowPivot.y, typeof(LineRenderer));
        beam.AddComponent<linerenderer>().Centerpoint = laserEnd;

        GameObject hud = UI("HUD", c, 0, 568, typeof(TransitionHandler));
        // The pause button is at y 868, which is 568 plus 300, because positions are absolute.
        // Clicking calls GameLoop.pauseBtnPress.
        Button("PauseButton", hud.transform, 580, 568 + 300, "II").GetComponent<Button>().onClick.AddListener(loop.pauseBtnPress);
        gameObjects.HUD_GamePlay = hud;

        // Counter drives the countdown. Its counter_1 to counter_3 images are registered as
        // prefabs below.
        gameObjects.GameStartCounterAnimation = UI("Countdown", c, 0, 0, typeof(Counter));

        gameObjects.blackScreen = Image("BlackScreen", c, 0, 0, 0f, typeof(TransitionHandler));
        gameObjects.blackScreen.SetActive(false);
        gameObjects.BlackScreenForWindows = Image("BlackScreenForWindows", c, 0, 0, 0f, typeof(TransitionHandler), typeof(BlackScreenForWindowsHandler));
        gameObjects.blackScreenForFreeze = Image("FreezeDim", c, 0, 0, 0f, typeof(TransitionHandler));
        GameObject freeze = Image("Freeze", c, 0, 0, 0f);
        // Freeze and GameObjects share one dimmer object, and Freeze's field is set through Set.
        Set(freeze.AddComponent<Freeze>(), "BlackBackGround", gameObjects.blackScreenForFreeze);
        Image("TomatoSplash", c, 0, 0, 1f, typeof(TomatoSplash));

        GameObject pause = Image("PausePopup", c, 0, 735, 1f, typeof(TransitionHandler));
        PausePopupHandler pauseHandler = pause.AddComponent<PausePopupHandler>();
        pauseHandler.time = 0.5f;
        // The pause handler drives the TransitionHandler of the same BlackScreenForWindows object
        // that GameObjects holds.
        pauseHandler.BlackScreenGo = gameObjects.BlackScreenForWindows.GetComponent<TransitionHandler>();
        Label("PausedTitle", pause.transform, 0, 735 + 150, "Paused");
        pauseHandler.ResumeBtn = Button("Resume", pause.transform, 0, 735 + 50, "Resume");
        pauseHandler.RestartBtn = Button("Restart", pause.transform, 0, 735 - 30, "Restart");
        pauseHandler.QuitBtn = Button("EndGame", pause.transform, 0, 735 - 110, "End game");
        gameObjects.pausePopup = pause;

        GameObject overParent = UI("GameOverParent", c, 0, 0);
        GameObject over = Image("GameOverPopup", overParent.transform, 0, 780, 1f, typeof(TransitionHandler));
        GameOverPopupHandler overHandler = over.AddComponent<GameOverPopupHandler>();
        Label("GameOverTitle", over.transform, 0, 780 + 150, "Game Over");
        Label("ScoreTitle", over.transform, -100, 780 + 60, "Score");
        Label("BestTitle", over.transform, 100, 780 + 60, "Best");
        // Home and Replay sit under GameOverParent, not inside the popup, at x -801 and 1151.
        GameObject home = Button("Home", overParent.transform, -801, -150, "Home", typeof(TransitionHandler));
        GameObject replay = Button("Replay", overParent.transform, 1151, -150, "Replay", typeof(TransitionHandler));
        // These handler fields are set through Set, so a renamed field fails at build time with
        // MissingFieldException.
        Set(overHandler, "MenuCanvasParent", menuCanvas);
        Set(overHandler, "GamePlayCanvasParent", canvas);
        Set(overHandler, "CurrentScoreGo", Label("CurrentScore", over.transform, -100, 780, "0").gameObject);
        Set(overHandler, "BestScoreGo", Label("BestScore", over.transform, 100, 780, "0").gameObject);
        Set(overHandler, "HomeBtn", home);
        Set(overHandler, "ReplayBtn", replay);
        home.GetComponent<Button>().onClick.AddListener(overHandler.homeBtnPressed);
        replay.GetComponent<Button>().onClick.AddListener(overHandler.replayBtnPressed);

        // Opaque fade with ScreenFadehandler, stored as GameObjects.blackScreenCompleteFading.
        GameObject fade = Image("ScreenFade", c, 0, 0, 1f, typeof(TransitionHandler), typeof(ScreenFadehandler));
        gameObjects.blackScreenCompleteFading = fade;
    }

    /// <summary>
    /// Each factory is a delegate stored under a path. It builds a fresh object each time that path
    /// is loaded. Loop values are copied into locals so each delegate keeps its own name. In the
    /// for loops this copy is required, because i is shared across iterations.
    /// </summary>
    static void RegisterPrefabs()
    {
        Engine.RegisterPrefab("BOW_default", MakeBow);
        Engine.RegisterPrefab("Arrow_Default", MakeArrow);
        foreach (string name in FruitNames)
        {
            string n = name;
            Engine.RegisterPrefab("prefabs/FruitsPrefab/" + n, () =>
            {
                GameObject fruit = Thrown(n);
                fruit.AddComponent<Fruit>();
                fruit.AddComponent<Inflator>();
                return fruit;
            });
        }
        foreach (string name in PowerUpNames)
        {
            string n = name;
            Engine.RegisterPrefab("prefabs/FruitsPrefab/" + n, () => Thrown(n));
        }
        string[] effects = { "AppleBlast2", "BananaBlast2", "CoconutBlast2", "DragonfruitBlast2", "KewiBlast2", "OrangeBlast2", "PineappleBlast2", "WatermelonBlast2" };
        // Parallel to effects: entry i pairs a blast name with its effect class, so both arrays
        // must grow together.
        Type[] effectClasses = { typeof(AppleParticleEffects), typeof(BananaParticleEffects), typeof(CoconutParticleEffect), typeof(DragonFruitsParticleEffect),
            typeof(KewiParticleEffect), typeof(OrangeFruitsParticleEffect), typeof(PineappleFruitsParticleEffect), typeof(WatermelonFruitsParticleEffect) };
        for (int i = 0; i < effects.Length; i++)
        {
            string n = effects[i];
            Type effectClass = effectClasses[i];
            Engine.RegisterPrefab("prefabs/FruitsParticleBlast/" + n, () =>
            {
                GameObject blast = Node(n, null, 0, 0);
                // The splash child and six numbered particle children are created before the
                // effect class is added, so they already exist when it looks them up.
                foreach (string child in new[] { "splash", "1", "2", "3", "4", "5", "6" }) Particles(child, blast.transform);
                blast.AddComponent(effectClass);
                return blast;
            });
        }
        foreach (string name in new[] { "freezesplash 1", "BonusHit", "TimerHit", "InflateHit", "LaserHit" })
        {
            string n = name;
            Engine.RegisterPrefab("prefabs/FruitsParticleBlast/" + n, () =>
            {
                GameObject hit = Node(n, null, 0, 0);
                GameObject splash = Particles("splash", hit.transform);
                // Dust PS and Stretch PS are nested under splash, not directly under the hit root.
                Particles("Dust PS", splash.transform);
                Particles("Stretch PS", splash.transform);
                return hit;
            });
        }
        for (int i = 1; i <= 3; i++)
        {
            string n = "counter_" + i;
            // Registers counter_1, counter_2 and counter_3 under
            // PrefabPath.gamestartercounterpath.
            Engine.RegisterPrefab(PrefabPath.gamestartercounterpath + n, () => Image(n, null, 0, 0));
        }
        Engine.RegisterPrefab("prefabs/TutorialFrame", () => Image("TutorialFrame", null, 0, 0));
        foreach (string name in new[] { "Multiplehit", "ExtendedTimeClip", "TextClip" })
        {
            string n = name;
            // These three clips are registered under the bare name with no folder. Each has an
            // empty child named "Text".
            Engine.RegisterPrefab(n, () =>
            {
                GameObject clip = UI(n, null, 0, 0);
                Label("Text", clip.transform, 0, 0, "");
                return clip;
            });
        }
    }

    /// <summary>
    /// Builds a thrown body at the origin: a Renderer, a Rigidbody2D of mass 0.25 and gravity scale
    /// 40, and a circle collider of radius 40.
    /// </summary>
    static GameObject Thrown(string name)
    {
        GameObject go = Node(name, null, 0, 0, typeof(Renderer));
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.mass = FruitMass;
        body.gravityScale = FruitGravityScale;
        go.AddComponent<CircleCollider2D>().radius = FruitRadius;
        return go;
    }

    /// <summary>The bow: Player holds BowController; its pivot turns the string, the arrow holder
    /// and the target vector; the control range around the pivot takes the player's press.</summary>
    static GameObject MakeBow()
    {
        // Builds the hierarchy bow > Player > pivot > the tagged markers, with ControlRange as a
        // sibling of pivot under Player.
        GameObject bow = Node("BOW_default", null, 0, 0, typeof(Renderer));
        GameObject player = Node("Player", bow.transform, 0, 0);
        GameObject pivot = Node("pivot", player.transform, 0, 0);
        pivot.tag = "pivot";
        // The pivot is kinematic, so physics does not move it.
        pivot.AddComponent<Rigidbody2D>().isKinematic = true;
        pivot.AddComponent<Hand>();
        Node("midstring", pivot.transform, 0, 0).tag = "midstring";
        Node("maximumhold", pivot.transform, -FullPull, 0).tag = "maximumhold";
        // The target vector points 150 along +x from the pivot.
        Node("targetvector", pivot.transform, 150, 0).tag = "targetvector";
        Node("ArrowHolder", pivot.transform, 0, 0).tag = "ArrowHolder";
        GameObject range = Node("ControlRange", player.transform, 0, 0);
        range.tag = "ControlRange";
        // The control range is a 240 by 240 box centred on Player, reaching 120 in each direction.
        range.AddComponent<BoxCollider2D>().size = new Vector2(240, 240);
        // BowController is added last, after every tagged child exists.
        player.AddComponent<BowController>();
        return bow;
    }

    /// <summary>The arrow points along +x; its hit ray runs from startPos towards endpos.</summary>
    static GameObject MakeArrow()
    {
        GameObject arrow = Node("Arrow", null, 0, 0, typeof(Renderer));
        // Arrows fall with gravity scale 1, unlike the fruits' 40.
        arrow.AddComponent<Rigidbody2D>().gravityScale = 1f;
        GameObject start = Node("startPos", arrow.transform, 20, 0);
        GameObject end = Node("endpos", arrow.transform, 40, 0);
        ArrowHitController hit = Node("ArrowHitController", arrow.transform, 0, 0).AddComponent<ArrowHitController>();
        // The controller's private fields get the start marker at x 20 and the end marker at x 40.
        Set(hit, "startPos", start.transform);
        Set(hit, "endpos", end.transform);
        return arrow;
    }
}
