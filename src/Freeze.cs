/*
 * Runs the freeze power-up. When triggered during "loop" with no freeze running, it shows itself,
 * fades in a black background and its own image, sets Time.timeScale to 0.6, shortens the bow
 * reset to 0.1 and switches GameData.ArrowSpeed to the freeze speed. When the fade-in ends,
 * freezeInitiateonComplete fades both out over PlayerData.freeze_duration, and onFreezeComplete
 * then restores the normal values; forceTurnOff restores them at once. The pool's
 * freezeModeIsOnScreen flag is true for the active period.
 */
using UnityEngine;
using UnityEngine.UI;
public class Freeze : Persistent<Freeze> {

    [SerializeField]
    GameObject BlackBackGround;
    TransitionHandler blackScreenTransitionhandler;

    RectTransform rectTransform;

    LTDescr tweenScale1, tweenScale2;

    float duarationCoeficient;
    float duaration;
   

    /// <summary>
    /// True while idle and false while a freeze runs; both ending paths set it back, which lets the
    /// next trigger through.
    /// </summary>
    bool stat = true;
    public void getAllreference(){
        blackScreenTransitionhandler = BlackBackGround.GetComponent<TransitionHandler>();

    }

	// Use this for initialization
	void Start () {
       blackScreenTransitionhandler = BlackBackGround.GetComponent<TransitionHandler>();
       rectTransform = gameObject.GetComponent<RectTransform>();

        
	}

    public void turnOnFreezmode(){
        if (Persistent<GameState>.Instance.state == "loop" && stat)
        {

            stat = false ;
            gameObject.SetActive(true);
            blackScreenTransitionhandler.changeAlphaValue(0.5f,0.7f,LeanTweenType.linear,false,true);
            Persistent<ObjectClassPool>.Instance.freezeModeIsOnScreen = true;
            tweenScale2 = LeanTween.alpha(rectTransform, 1f, GameData.fading_blackScreenTime);
            // The timed phase starts only when this fade-in finishes.
            tweenScale2.setOnComplete(freezeInitiateonComplete);
            
            Time.timeScale = 0.6f;
            Persistent<BowController>.Instance.bowresetTime = 0.1f;
            GameData.ArrowSpeed = GameData.Arrow_FreezeModeSpeed;
        }
    }

    void setActiveFalse(){
        gameObject.SetActive(false);
        tweenScale2 = LeanTween.alpha(rectTransform, 0, 0.001f);
        tweenScale2.setOnComplete(setToInvisible);
        
    }

    void setToInvisible(){
        tweenScale2 = null;
    }

    void setActiveTrue(){
        gameObject.SetActive(false);
    }

    void backtoOpac(){
        tweenScale1 = null;
    }

    /// <summary>
    /// Ends freeze at once, drops its pending tweens, and restores the normal arrow speed and a 0.25
    /// second bow reset.
    /// </summary>
    public void forceTurnOff(){
        // Cancelling this object's tweens first stops the running fade from later calling
        // onFreezeComplete and overwriting the 0.25 reset with 0.65. The background is another
        // object, so it gets its own fade call.
        LeanTween.cancel(gameObject);
        blackScreenTransitionhandler.changeAlphaValue(0.5f, 0, LeanTweenType.linear, false, false);

        tweenScale1 = LeanTween.alpha(rectTransform, 0, 0.1f);

        Persistent<ObjectClassPool>.Instance.freezeModeIsOnScreen = false;
        tweenScale1 = null;
        Time.timeScale = 1;
        stat = true;
       
        setActiveFalse();

        Persistent<BowController>.Instance.bowresetTime = 0.25f;
        GameData.ArrowSpeed = GameData.Arrow_normalSpeed;

    }

    /// <summary>
    /// The natural end puts time, arrow speed and the bow's 0.65 second reset back to normal.
    /// </summary>
    void onFreezeComplete(){
        Persistent<ObjectClassPool>.Instance.freezeModeIsOnScreen = false;
        tweenScale1 = null;
        Time.timeScale = 1;
        stat = true;
        setActiveFalse();
        Persistent<BowController>.Instance.bowresetTime = 0.65f;
        GameData.ArrowSpeed = GameData.Arrow_normalSpeed;
    }

    void freezeInitiateonComplete(){
        tweenScale2 = null;
        // The background and the image fade out over the same freeze_duration, and the end of the
        // image fade ends the freeze.
        blackScreenTransitionhandler.changeAlphaValue(PlayerData.freeze_duration, 0, LeanTweenType.linear, false, false);
        tweenScale1 = LeanTween.alpha(rectTransform, 0f,  PlayerData.freeze_duration);
        tweenScale1.setOnComplete(onFreezeComplete);
    }
}
