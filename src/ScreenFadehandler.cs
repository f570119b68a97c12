/*
 * Fades a full-screen overlay through its TransitionHandler. The black fades pass 1.0 and the
 * clear fade passes 0.0 to changeAlphaValue, each with 0.8. Start must run first to fetch the
 * handler.
 */
using UnityEngine;

public class ScreenFadehandler : Persistent<ScreenFadehandler>
{

    public TransitionHandler transitionhandler;
    // Use this for initialization
    void Start()
    {
        transitionhandler = this.gameObject.GetComponent<TransitionHandler>();
    }

    public void screenFadeToBlack()
    {
        transitionhandler.changeAlphaValue(0.8f, 1.0f, false);

    }
    public void screenFadeToClear()
    {
        transitionhandler.changeAlphaValue(0.8f, 0.0f, false);
    }
    /// <summary>
    /// Same as screenFadeToBlack(), but passes the caller's flag as the third argument instead of
    /// false.
    /// </summary>
    public void screenFadeToBlack(bool setactive)
    {
        transitionhandler.changeAlphaValue(0.8f, 1.0f, setactive);

    }
}
