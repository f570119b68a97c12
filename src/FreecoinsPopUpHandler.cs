/*
 * Slides the free-coins pop-up in and out through its TransitionHandler. Activation dims the
 * background through Menu and moves it to y 0, and the close button moves it back to the y
 * recorded in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
public class FreecoinsPopUpHandler : Persistent<FreecoinsPopUpHandler> {

    TransitionHandler transitionHandler;
    System.Action calback;

    public GameObject close_btn;
    public GameObject watchVideoBtn;
    public GameObject rateUsBtn;
    public GameObject fbBtn;

    float initialPositionY;
    // Use this for initialization
    void Start () {
     
        // The y recorded here is where the pop-up returns when it is closed.
        initialPositionY = gameObject.transform.position.y;
        transitionHandler = gameObject.GetComponent<TransitionHandler>();

        close_btn.GetComponent<Button>().onClick.AddListener(()=>{
            inactivateFreecoinsPopup();
        });

        

    }
    public void activateFreecoinsPopup()
    {
        Debug.Log(transitionHandler + "boom");
        Persistent<Menu>.Instance.activateBlackScreenForWindows();
        // Fetching again here gives activation a handler even if it is called before Start.
        transitionHandler = gameObject.GetComponent<TransitionHandler>();
        transitionHandler.moveY(0.5f, 0, LeanTweenType.easeOutBack, false);


    }

    void onCompleteSetingPosition()
    {

    }

    public void inactivateFreecoinsPopup()
    {
        transitionHandler.moveY(0.5f, initialPositionY, LeanTweenType.easeOutBack, false, false);
    }
}
