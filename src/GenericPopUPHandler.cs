/*
 * Drives one reusable popup that several activate methods reconfigure before showing it. Each
 * activate method enables the popup, chooses which text rows and buttons are visible, and fills
 * the title and comment. It then fades the black backdrop to GameData.transparency_of_blackScreens
 * and scales the panel to full size over 0.3 seconds. Start caches the Text components and wires
 * the Close and Ok buttons, which shrink the panel and fade the backdrop out; Ok also resets saved
 * data. The activate methods rely on Start having cached those components.
 */
using UnityEngine;
using UnityEngine.UI;

public class GenericPopUPHandler : Persistent<GenericPopUPHandler> {

    public GameObject GenericText_object;
    public GameObject Timerobject;

    /// <summary>
    /// Fades the backdrop behind the panel; Start takes it from blackScreen.
    /// </summary>
    TransitionHandler alphaBlackScreenHandler;
    public GameObject blackScreen;
    public GameObject Tittle_text;
    public GameObject Comment1_text;
    public GameObject Comment2_text;
    public GameObject Comment3_text;
    public GameObject UpgradeBtn;
    public GameObject CloseBtn;
    public GameObject OkBtn;

    /// <summary>
    /// The first Transition found in the children, used to scale and move the panel.
    /// </summary>
    Transition animationHandler;

    Text GenericText_txt, TimerText_txt, Comment_txt, tittle_txt;
    /// <summary>
    /// Title of the last popup shown, stored by every activate method except resetConfirmPopup.
    /// </summary>
    string powerups_name;

    Transition transitionHandler;

    Transition transitionHandlerBlackBg;



    /// <summary>
    /// Analytics label sent when Close is pressed. Only activateGenericPopUp and
    /// activateNotEnoughCoinsPopUp set it, so other popups send whatever title was stored last.
    /// </summary>
    string stringForGoogleAnalytics =string.Empty;
    void Start () {
        
        GenericText_txt = GenericText_object.GetComponent<Text>();
        TimerText_txt = Timerobject.GetComponent<Text>();
        Comment_txt = Comment1_text.GetComponent<Text>();
        tittle_txt = Tittle_text.GetComponent<Text>();
        // Default lead-in texts. The GenericText and Timer rows are switched on per popup, but
        // this class does not change their text anywhere else.
        GenericText_txt.text = "will now last for";
        TimerText_txt.text = "will now add";
       
        alphaBlackScreenHandler = blackScreen.GetComponent<TransitionHandler>();
        animationHandler = gameObject.GetComponentInChildren<Transition>();
        // moveToCenter is hooked before the initial collapse to size 0 and removes itself on its
        // first call.
        animationHandler.callBack += moveToCenter;
        animationHandler.scaleTo(0.1f, new Vector2(0,0));
        CloseBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            GoogleAnalytics.Client.SendEventHit("Game Over Screen", "shop offered", stringForGoogleAnalytics, 1);
            Persistent<AudioHandler>.Instance.PlaybtnPressSound();
        
            animationHandler.scaleTo(0.3f, new Vector2(0, 0));
            alphaBlackScreenHandler.changeAlphaValue(0.8f, 0, false);
        });
        OkBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            Persistent<AudioHandler>.Instance.PlaybtnPressSound();
            animationHandler.scaleTo(0.3f, new Vector2(0, 0),LeanTweenType.easeInBack);
            alphaBlackScreenHandler.changeAlphaValue(0.8f, 0, false);
            Persistent<SaveAndLoad>.Instance.resetData();
            
        });
        // Deactivating at the end of Start leaves the popup hidden with its references cached; the
        // activate methods re-enable it.
        gameObject.SetActive(false);
        }
    public void moveToCenter()
        {
        // Unhooking itself keeps this method from running again on later callBack invocations.
        animationHandler.callBack -= moveToCenter;
        animationHandler.moveToX(0,0.1f);
        // Places the backdrop's parent at the world origin.
        blackScreen.transform.parent.transform.position = new Vector2(0, 0);
        
        }

    public void toggleVisibility(bool isActive)
        {
        gameObject.SetActive(isActive);
        }
    public void toggleVisibility()
        {
        gameObject.SetActive(false);
        }
    public void activateGenericPopUp(string tittle,  string comment)
        {
        stringForGoogleAnalytics = tittle;
        Comment2_text.SetActive(false);
        gameObject.SetActive(true);
        Comment3_text.SetActive(false);    
        UpgradeBtn.SetActive(true);
        OkBtn.SetActive(false);
        Timerobject.SetActive(false);
        GenericText_object.SetActive(true);
        // The title "Inflator" is shown as "Inflate", while powerups_name and the analytics label
        // keep "Inflator".
        if (tittle == "Inflator")
            {
            tittle_txt.text = "Inflate";

            }
        else tittle_txt.text = tittle;
        // A comment of "5" becomes a new line followed by "5 seconds".
        Comment_txt.text = "\n"+comment + " seconds";
            


        powerups_name = tittle;
        
        animationHandler.scaleTo(0.3f, new Vector2(1, 1));
        alphaBlackScreenHandler.changeAlphaValue(0.8f, GameData.transparency_of_blackScreens, true);
        }

    public void activateTimerPopUp(string tittle,  string comment)
    {
        gameObject.SetActive(true);
        Comment2_text.SetActive(false);
        Comment3_text.SetActive(false);

        UpgradeBtn.SetActive(true);
        OkBtn.SetActive(false);
        Timerobject.SetActive(true);
        GenericText_object.SetActive(false);
        tittle_txt.text = tittle;
        // Unlike the generic popup, this one adds no leading new line.
        Comment_txt.text =  comment + " seconds";
        powerups_name = tittle;
        alphaBlackScreenHandler.changeAlphaValue(0.8f, GameData.transparency_of_blackScreens, true);
        animationHandler.scaleTo(0.3f, new Vector2(1, 1));

    }
    public void activatemaxedOutPopUp(string tittle, string comment) 
    {
        gameObject.SetActive(true);
        Comment3_text.SetActive(false);
        // The Upgrade button is switched on here and off again at the end, so it ends hidden.
        UpgradeBtn.SetActive(true);
        OkBtn.SetActive(false);
        tittle_txt.text = tittle;
        powerups_name = tittle;
        Timerobject.SetActive(false);
        GenericText_object.SetActive(false);
        Comment_txt.text = string.Empty;
        Comment2_text.SetActive(true);
        // The Comment2 row carries the message while the main comment is cleared.
        Comment2_text.GetComponent<Text>().text = comment;
        alphaBlackScreenHandler.changeAlphaValue(0.8f, GameData.transparency_of_blackScreens, true);
        animationHandler.scaleTo(0.3f, new Vector2(1, 1));
        UpgradeBtn.SetActive(false); 
    }

    public void activateCustomisedComment(string tittle, string comment)
    {
        gameObject.SetActive(true);
        Comment2_text.SetActive(false);
        Comment3_text.SetActive(false);
        UpgradeBtn.SetActive(true);
        OkBtn.SetActive(false);
        tittle_txt.text = tittle;
        powerups_name = tittle;
        Timerobject.SetActive(false);
        GenericText_object.SetActive(false);
        Comment_txt.text = comment;
        alphaBlackScreenHandler.changeAlphaValue(0.8f, GameData.transparency_of_blackScreens, true);
        animationHandler.scaleTo(0.3f, new Vector2(1, 1));
        UpgradeBtn.SetActive(false);
        }
    public void activateNotEnoughCoinsPopUp(string tittle)
    {
        gameObject.SetActive(true);
        stringForGoogleAnalytics = tittle;
        Comment2_text.SetActive(false);
        Comment3_text.SetActive(false);
        UpgradeBtn.SetActive(true);
        OkBtn.SetActive(false);
        tittle_txt.text = tittle;
        powerups_name = tittle;
        Timerobject.SetActive(false);
        GenericText_object.SetActive(false);
        Comment_txt.text = "You dont have enough coins";
        alphaBlackScreenHandler.changeAlphaValue(0.8f, GameData.transparency_of_blackScreens, true);
        animationHandler.scaleTo(0.3f, new Vector2(1, 1));
        UpgradeBtn.SetActive(false);
    }
    /// <summary>
    /// Restores the default layout by hiding the Ok button and the Comment3 row that
    /// resetConfirmPopup shows and making Upgrade visible again; it also hides the backdrop object.
    /// </summary>
    public void setActiveFalseBlackScreen()
        {
        Comment3_text.SetActive(false);
        OkBtn.SetActive(false);
        blackScreen.SetActive(false);
        UpgradeBtn.SetActive(true);
        }

    /// <summary>
    /// The only popup that shows the Ok button, whose listener from Start resets saved data. It
    /// does not update the analytics label or powerups_name.
    /// </summary>
    public void resetConfirmPopup()
        {

      
        gameObject.SetActive(true);

        Comment2_text.SetActive(false);
        Comment3_text.SetActive(true);
        Comment3_text.GetComponent<Text>().text = "This will reset all game settings, except earned coins. Reset now?";
      
        tittle_txt.text = "Reset";
      
        Timerobject.SetActive(false);
        GenericText_object.SetActive(false);
        Comment_txt.text = string.Empty;
        alphaBlackScreenHandler.changeAlphaValue(0.8f, GameData.transparency_of_blackScreens, true);
        animationHandler.scaleTo(0.3f, new Vector2(1, 1));
        UpgradeBtn.SetActive(false);
        OkBtn.SetActive(true);
        }

    public void activatecoinPurchasePopup(string tittle,string coins)
        {
        gameObject.SetActive(true);
        Comment2_text.SetActive(false);
        Comment3_text.SetActive(false);
        UpgradeBtn.SetActive(true);
        OkBtn.SetActive(false);
        tittle_txt.text = tittle;
        powerups_name = tittle;
        Timerobject.SetActive(false);
        GenericText_object.SetActive(false);
        // For coins "500" the comment reads "500 coins credited".
        Comment_txt.text = coins +" coins credited";
        alphaBlackScreenHandler.changeAlphaValue(0.8f, GameData.transparency_of_blackScreens, true);
        animationHandler.scaleTo(0.3f, new Vector2(1, 1));
        UpgradeBtn.SetActive(false);
        }

    /// <summary>
    /// Shows the title and message as given, with the Upgrade button hidden.
    /// </summary>
    public void activateGenericMessage(string tittle, string message)
        {
        gameObject.SetActive(true);
        Comment2_text.SetActive(false);
        Comment3_text.SetActive(false);
        UpgradeBtn.SetActive(true);
        OkBtn.SetActive(false);
        tittle_txt.text = tittle;
        powerups_name = tittle;
        Timerobject.SetActive(false);
        GenericText_object.SetActive(false);
        Comment_txt.text = message;
        alphaBlackScreenHandler.changeAlphaValue(0.8f, GameData.transparency_of_blackScreens, true);
        animationHandler.scaleTo(0.3f, new Vector2(1, 1));
        UpgradeBtn.SetActive(false);
        }
    }
