/*
 * Runs the pause popup. activatePausePopUp slides the panel in through the attached
 * TransitionHandler, and when that slide ends, paused() sets the game state to "pause" and freezes
 * Time.timeScale. Resuming restores time, swaps the one-shot completion handler for
 * changeStateToLoop and slides the panel out, so the state goes back to "loop" only after that
 * transition ends. Quit and Restart restore time, clear the play field through
 * clearGameScreenFun_GameLoop, slide the panel out and let ObjectClassPool continue with
 * "gameover" or "init". pausebtnPress is true from opening the popup until it is resumed or
 * closed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PausePopupHandler : Persistent<PausePopupHandler>
{
    public bool pausebtnPress;
    public bool resumebtnPress;
    /// <summary>
    /// Duration passed to moveY when the popup slides in.
    /// </summary>
    public float time;
    public Action calBackFun;
    public GameObject QuitBtn;
    public GameObject RestartBtn;
    public GameObject ResumeBtn;
    /// <summary>
    /// Quit and Restart call this delegate directly, so it must be assigned before either button is
    /// pressed.
    /// </summary>
    public Action clearGameScreenFun_GameLoop;
    public TransitionHandler transitionHandler;
    public TransitionHandler BlackScreenGo;
    Action tempaction;
    private void Start()
    {
        // Start fetches the TransitionHandler from this object and overwrites any Inspector value;
        // every later method depends on it.
        transitionHandler = this.gameObject.GetComponent<TransitionHandler>();
        addButtonEvents();
    }
    public void toggleVisibility(bool isActive)
    {
        this.gameObject.SetActive(isActive);
    }
    void addButtonEvents()
    {
        QuitBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            Persistent<AudioHandler>.Instance.PlaybtnPressSound();
            GoogleAnalytics.Client.SendEventHit("GamePlay", "End game", "endgameBtn", 1);
            // Time is restored before the play field is cleared and the pool waits, undoing the 0
            // that paused() set.
            Time.timeScale = 1;
            this.clearGameScreenFun_GameLoop();
            // Quit sets the game state itself rather than waiting for a transition callback as
            // resume does.
            Persistent<GameState>.Instance.changeState("pauserestartbtn", "progress");
            inactivatePausePopUp();
            Persistent<ObjectClassPool>.Instance.wait_And_do_after_FruitsFallDown("gameover");
        });

        RestartBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            Persistent<AudioHandler>.Instance.PlaybtnPressSound();
            GoogleAnalytics.Client.SendEventHit("Gameplay", "Restart", "restartBtn", 1);
            this.clearGameScreenFun_GameLoop();
            Time.timeScale = 1;
            Persistent<ObjectClassPool>.Instance.wait_And_do_after_FruitsFallDown("init");
            inactivatePausePopUp();
        });

        ResumeBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            Persistent<AudioHandler>.Instance.PlaybtnPressSound();
            Persistent<BlackScreenForWindowsHandler>.Instance.inactivateBlackScreen();
            resumeGame();
        });
    }
    public void resumeGame()
    {
        GoogleAnalytics.Client.SendEventHit("GamePlay", "Resume", "resumeBtn", 1);
        Debug.Log("resume");
        Persistent<BlackScreenForWindowsHandler>.Instance.inactivateBlackScreen();
        Time.timeScale = 1.0f;
        // This is a one-shot subscription. changeStateToLoop removes itself, so repeated resumes
        // do not stack handlers. A slide-in still running then does not end in paused.
        transitionHandler.calBackFunNoParameter -= paused;
        transitionHandler.calBackFunNoParameter += changeStateToLoop;
        inactivatePausePopUp();
    }
    void changeStateToLoop()
    {
        transitionHandler.calBackFunNoParameter -= changeStateToLoop;
        pausebtnPress = false;
        Persistent<GameState>.Instance.changeState("from pause completed", "loop");
    }
    public void activatePausePopUp()
    {
        Persistent<AudioHandler>.Instance.PlaybtnPressSound();
        pausebtnPress = true;
        Persistent<BlackScreenForWindowsHandler>.Instance.activateBlackScreen();
        this.gameObject.SetActive(true);
        // Subscribing before moveY starts ensures paused() is attached when the slide-in ends.
        // Time is frozen only after the tween, so the animation itself runs at normal speed.
        transitionHandler.calBackFunNoParameter += paused;
        transitionHandler.moveY(time, 0f, LeanTweenType.easeOutBack, true, true);
    }
    public void activatePause()
    {
        Persistent<BlackScreenForWindowsHandler>.Instance.activateBlackScreen();

        Persistent<PausePopupHandler>.Instance.activatePausePopUp();

    }
    public void inactivatePausePopUp()
    {
        // The flag is cleared before the slide-out starts, so it is already false while the panel
        // animates away.
        pausebtnPress = false;
        transitionHandler.moveMyTransformY(0.5f, LeanTweenType.easeOutBack, false);

    }
    void paused()
    {
        // Unsubscribing first makes this handler one-shot, so later transitions on the same
        // handler, such as the slide-out, do not pause again.
        transitionHandler.calBackFunNoParameter -= paused;
        Persistent<GameState>.Instance.changeState("from pause completed", "pause");
        // Set last, after the state change; from here on, scaled-time updates stop until a button
        // sets the scale back to 1.
        Time.timeScale = 0f;
    }
}
