/*
 * Runs one play session as a state machine keyed on the GameState string, which Update reads each
 * frame. When the state is "init", Update runs init once: it resets player data, fades the screen
 * in, stops the emitters, builds the bow and moves the state to "stateprogress" so no case repeats
 * it. When the fade finishes, startCounterAnimation plays the start counter. Its callback,
 * activateGameScreen, activates the bow and calls startGame, which sets level physics and
 * schedules fruits and power-ups. quitGamePlay is subscribed to both the pause popup and the bow;
 * it hides the game screen and disables the bow.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class GameLoop : MainGUI
    {


    public GameObject Parent;
    public GameObject GamePlay;
    public GameObject BgContainer;
    BowController bowController;
    GameObject Bow;
    /// <summary>
    /// Index into GameData.forceYInLevel and gravityInLevel; nothing in this class changes it from
    /// 0.
    /// </summary>
    int level = 0;
    private int gamePlayMaxTime = 20;
    private int[] pumpkinAndPowerFruitsTime;
    private bool extratimeused = false;
    private int gameplayMinTime = 0;
    private static Dictionary<string, int> ar;
    private void Awake()
        {
        // Loading in Awake makes saved data ready before the Start methods run.
        Persistent<SaveAndLoad>.Instance.loadData();
        }
    private void Start()
        {
        Persistent<Laser>.Instance.turnOffLaser();

        }
    protected override void start()
        {

        base.start();
        Persistent<Advertis>.Instance.ShowBanner();
        // Removing the handler before adding it keeps a single subscription, even though start
        // runs again on every init.
        Persistent<PausePopupHandler>.Instance.clearGameScreenFun_GameLoop -= quitGamePlay;
        Persistent<PausePopupHandler>.Instance.clearGameScreenFun_GameLoop += quitGamePlay;
        }
    private void key()
        {
        // Escape pauses during play, resumes while paused, and goes home from an empty or
        // "gameover" state. pausebtnPress keeps a second Escape from pausing again while a pause
        // is already open.
        if (Input.GetKeyDown(KeyCode.Escape))
            {
            if (Persistent<GameState>.Instance.state == "loop" && !Persistent<PausePopupHandler>.Instance.pausebtnPress)
                {
                Persistent<PausePopupHandler>.Instance.pausebtnPress = true;
                Persistent<PausePopupHandler>.Instance.activatePause();
                }
            else if (Persistent<GameState>.Instance.state == "pause" && Persistent<PausePopupHandler>.Instance.pausebtnPress)
                {
                Persistent<PausePopupHandler>.Instance.resumeGame();
                }
            else if (Persistent<GameState>.Instance.state == string.Empty || Persistent<GameState>.Instance.state == "gameover")
                {
                Persistent<GameOverPopupHandler>.Instance.homeBtnPressed();
                }


            }

        }
    void Update()
        {
        key();
        switch (Persistent<GameState>.Instance.state)
            {
            case "init":
                Persistent<Advertis>.Instance.RequestInterstitial();
                // init switches the state to "stateprogress", which no case handles, so this
                // branch runs for a single frame.
                init();
                
                Persistent<PausePopupHandler>.Instance.toggleVisibility(false);
                Persistent<GameOverPopupHandler>.Instance.toggleParentVisibility(false);
                break;
            case "loop":
                loop();
                break;
            case "pause":
                break;
            case "gameover":
                // The banner is hidden again every frame while the state stays "gameover".
                Persistent<Advertis>.Instance.HideBanner();
                break;
            }
        }
    protected void loop()
        {
        }
    private void stopAllFruitsEmitting()
        {
        Persistent<FruitEmitter>.Instance.stopFruitMachine();
        Persistent<PowerUpsAndPumpkinEmitter>.Instance.stopAllPowerFruitsEmitting();
        Persistent<FruitsPowerUps>.Instance.stopFruitMachine();
        }
    protected void init()
        {
        Persistent<Advertis>.Instance.ShowBanner();
        start();
        PlayerData.resetPlayerdata();
        Persistent<ScreenFadehandler>.Instance.transitionhandler.calBackFunNoParameter += startCounterAnimation;
        Persistent<ScreenFadehandler>.Instance.transitionhandler.changeAlphaValue(1,0,LeanTweenType.linear, true,false);

        Persistent<FruitEmitter>.Instance.stopFruitMachine();
        Persistent<PowerUpsAndPumpkinEmitter>.Instance.stopAllPowerFruitsEmitting();
        initialiseBow();
        Persistent<GameState>.Instance.state = "stateprogress";
        }


    public void pauseBtnPress()
        {
        Persistent<AudioHandler>.Instance.PlaybtnPressSound();
        activatePause();
        }


    private void startCounterAnimation()
        {
        // Unsubscribing first keeps a later fade from restarting the counter.
        if (Persistent<ScreenFadehandler>.Instance.transitionhandler.calBackFunNoParameter != null) Persistent<ScreenFadehandler>.Instance.transitionhandler.calBackFunNoParameter -= startCounterAnimation;

        gameStarterCounterAnimation.calback += activateGameScreen;
        gameStarterCounterAnimation.activateCounter();
        }

    private void initialiseBow()
        {
        string arrowname = "Arrow_Default";

        if (Bow == null)
            {
            // The bow is created from Resources only once and reused on later inits.
            Bow = Instantiate(Resources.Load("BOW_default"), new Vector3(-850, -150), Quaternion.identity) as GameObject;
            }
        if (Bow.GetComponent<TransitionHandler>() == null)
            {
            Bow.AddComponent<TransitionHandler>();
            }



        bowController = Bow.transform.FindChild("Player").gameObject.GetComponent<BowController>();
        bowController.setArrowCount(PlayerData._Arrows);

        bowController.arrowName = arrowname;
        bowController.setBowActive();
        // The comparison is true only when the delegate holds exactly this single quitGamePlay
        // target, so in any other case the handler is added.
        if (!(   bowController.clearGamePlayScreen == new Action(quitGamePlay)))    
        bowController.clearGamePlayScreen += quitGamePlay;

        Bow.transform.SetParent(GamePlay.transform);

        }

    private void startGame() 
        {
        Persistent<Advertis>.Instance.RequestInterstitial();
        // These must be set before fruits launch, because Fruit.init reads GameData.forceY and
        // Fruit.FixedUpdate reads GameData.gravityscale.
        GameData.forceY = GameData.forceYInLevel[level];
        GameData.gravityscale = GameData.gravityInLevel[level];

        Persistent<FruitEmitter>.Instance.startContinuesFruitMachine(1f, 1.2f);
        Persistent<FruitsPowerUps>.Instance.defletorFruit(1, 4, 10, 10);
        // Each call takes minimum count, maximum count, minimum delay and maximum delay.
        // inflatorFruit(1, 4, 20, 60) queues 1 to 3 spawns, 20 to 59 seconds away.
        Persistent<FruitsPowerUps>.Instance.inflatorFruit(1, 4, 20, 60);
        Persistent<FruitsPowerUps>.Instance.freeZfruit(1, 4, 10, 50);
        Persistent<FruitsPowerUps>.Instance.tomatoFruit(1, 2, 10, 40);
        Persistent<FruitsPowerUps>.Instance.tomatoFruit(1, 2, 40, 100);
        Persistent<FruitsPowerUps>.Instance.laserFruit(1, 4, 39, 10);

        }
    public void quitGamePlay()
        {
        inActivateGameScreen();
        hudGameplayTransitionhandler.moveY(0.8f, 568f, LeanTweenType.linear, true, false);
        bowController.inActivateBow();
        }

    public void activateBlackScreenForExtratime()
        {
      defaultblackScreenHandler.changeAlphaValue(0.5f, GameData.transparency_of_blackScreens, true);
        }

    protected override void activateGameScreen()
    {
        gameStarterCounterAnimation.calback -= activateGameScreen;
        base.activateGameScreen();
        blackscreenHandlerForWindows.changeAlphaValue(1.5f, 0, LeanTweenType.linear, false, true);
        // The bow is activated before startGame, so it is live when the first fruit appears one
        // second later.
        bowController.activateBow();      
        startGame();
        }

    }
