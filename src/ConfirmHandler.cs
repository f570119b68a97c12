/*
 * Shows an exit confirmation pop-up. Yes quits the application and No hides the pop-up; both play
 * the button sound and send an analytics event naming the choice. Start wires the listeners and
 * then deactivates the object, so it stays hidden until activateGConfirmPop.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmHandler : Persistent<ConfirmHandler> {

    public GameObject YesBtn;
    public GameObject NoBtn;
    public GameObject panelParent;
    public Transform myStartTransform;

    // Use this for initialization
    void Start () {
        // This holds the Transform itself, not a snapshot of its position.
        myStartTransform = gameObject.transform;

        YesBtn.GetComponent<Button>().onClick.AddListener(()=>{
            Persistent<AudioHandler>.Instance.PlaybtnPressSound();
            GoogleAnalytics.Client.SendEventHit("Home Screen", "Game Exit", "yes", 1);
            Application.Quit();
        });

        NoBtn.GetComponent<Button>().onClick.AddListener(()=>{
            GoogleAnalytics.Client.SendEventHit("Home Screen", "Game Exit", "No", 1);
            Persistent<AudioHandler>.Instance.PlaybtnPressSound();
            inactivateConfirmPop();
        });

        gameObject.SetActive(false);
    }

    public void setActiveFalse()
    {
        // Does the same as inactivateConfirmPop.
        gameObject.SetActive(false);
    }

    public void activateGConfirmPop()
    {
        gameObject.SetActive(true);
    }

    public void inactivateConfirmPop()
    {
        gameObject.SetActive(false);
    }
}
