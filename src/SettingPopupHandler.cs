/*
 * Wires the settings popup buttons to reset confirmation, vibration toggling, a support mail
 * action, the tutorial and closing. The popup slides in and out through the TransitionHandler on
 * the same object. Start sets that handler's completion callback to Menu.changeStateToIdle.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SettingPopupHandler : Persistent<SettingPopupHandler>
{
    public GameObject resetdata;
    public GameObject tutorial;
    public GameObject close_btn;
    public GameObject vibrateBtn;
    public GameObject dropmailBtn;
    public Action callback;
    public TransitionHandler transitionHandler;
    float startYposiion { get; set; }
    bool isActive;
    void getAllReference()
    {
        transitionHandler = this.gameObject.GetComponent<TransitionHandler>();
        // This is a plain assignment, not +=, so it replaces any delegate already on the handler.
        transitionHandler.calBackFunNoParameter = Persistent<Menu>.Instance.changeStateToIdle;
    }

    // Use this for initialization
    void Start()
    {
        getAllReference();
        // The starting Y position is recorded but not read.
        startYposiion = this.gameObject.transform.position.y;
        addTouchListenerToBtns();
    }
    void addTouchListenerToBtns()
    {
        // Listeners are added once, in Start. Adding them again would run each action twice per
        // click.
        resetdata.GetComponent<Button>().onClick.AddListener(() =>
        {
            Persistent<AudioHandler>.Instance.PlaybtnPressSound();
            Persistent<GenericPopUPHandler>.Instance.resetConfirmPopup();
            GoogleAnalytics.Client.SendEventHit("Home Screen", "Settings", "Reset", 1);
            Persistent<AudioHandler>.Instance.PlaybtnPressSound();
        });
        vibrateBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            Persistent<AudioHandler>.Instance.PlaybtnPressSound();
            // The branch depends on the current PlayerData flag, and the analytics event naming
            // the new setting is sent before the toggle.
            if (PlayerData.Vibrate_isOn == false)
            {
                GoogleAnalytics.Client.SendEventHit("Home Screen", "Settings", "Vibrate on", 1);
                vibrateBtn.GetComponentInChildren<Vibrate_toggle>().toggle_VibrateOn();
            }
            else
            {
                GoogleAnalytics.Client.SendEventHit("Home Screen", "Settings", "Vibrate Off", 1);
                vibrateBtn.GetComponentInChildren<Vibrate_toggle>().toggle_VibrateOfF();
            }
        });
        dropmailBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            Persistent<AudioHandler>.Instance.PlaybtnPressSound();

            Persistent<Menu>.Instance.CustomerSupportViaEmail();
        });
        close_btn.GetComponent<Button>().onClick.AddListener(() =>
        {
            Persistent<AudioHandler>.Instance.PlaybtnPressSound();
            inactivateSettingPopup();
        });
        tutorial.GetComponent<Button>().onClick.AddListener(() =>
        {
            Persistent<AudioHandler>.Instance.PlaybtnPressSound();
            GoogleAnalytics.Client.SendEventHit("Home Screen", "Settings", "Tutorial", 1);
            Persistent<TutorialHandler>.Instance.activateTutorial();
        });

    }


    /// <summary>
    /// Same toggle as the vibrate button's listener, without the analytics event.
    /// </summary>
    public void toggleVibrateBtn()
    {
        Persistent<AudioHandler>.Instance.PlaybtnPressSound();
        if (PlayerData.Vibrate_isOn == false)
        {
            vibrateBtn.GetComponentInChildren<Vibrate_toggle>().toggle_VibrateOn();
        }
        else
        {
            vibrateBtn.GetComponentInChildren<Vibrate_toggle>().toggle_VibrateOfF();
        }
    }
    public void activateSettingPopup()
    {
        // Fetches the handler again, so opening also works before Start has run. The completion
        // callback, however, is set only by Start.
        transitionHandler = this.gameObject.GetComponent<TransitionHandler>();
        transitionHandler.moveY(0.5f, 0f, LeanTweenType.easeOutBack, false);
    }
    public void inactivateSettingPopup()
    {
        // Slides to Y 897 using the fixed arguments shown. transitionHandler must already be set
        // by Start or by an earlier open.
        transitionHandler.moveY(0.8f, 897f, LeanTweenType.easeOutBack, false, false);
    }
}
