using UnityEngine;

/// <summary>
/// Base of GameLoop: the game screen's countdown, HUD and black screens, taken from the GameObjects
/// singleton in start().
/// </summary>
public class MainGUI : MonoBehaviour
{
    protected Counter gameStarterCounterAnimation;
    protected TransitionHandler hudGameplayTransitionhandler;
    protected TransitionHandler defaultblackScreenHandler;
    protected TransitionHandler blackscreenHandlerForWindows;

    protected virtual void start()
    {
        GameObjects gameObjects = Persistent<GameObjects>.Instance;
        gameStarterCounterAnimation = gameObjects.GameStartCounterAnimation.GetComponent<Counter>();
        hudGameplayTransitionhandler = gameObjects.HUD_GamePlay.GetComponent<TransitionHandler>();
        defaultblackScreenHandler = gameObjects.blackScreen.GetComponent<TransitionHandler>();
        blackscreenHandlerForWindows = gameObjects.BlackScreenForWindows.GetComponent<TransitionHandler>();
    }

    /// <summary>
    /// The HUD slides on screen and the state becomes "loop", which lets the bow shoot.
    /// </summary>
    protected virtual void activateGameScreen()
    {
        hudGameplayTransitionhandler.moveY(0.5f, 0f, LeanTweenType.easeOutBack, false);
        Persistent<GameState>.Instance.changeState("counter completed", "loop");
    }

    protected void inActivateGameScreen()
    {
        gameStarterCounterAnimation.inactivateCounter();
    }

    protected void activatePause()
    {
        Persistent<PausePopupHandler>.Instance.activatePause();
    }
}
