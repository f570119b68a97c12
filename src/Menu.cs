/*
 * Runs the main menu scene as a chain of tween-completion callbacks. Start fades a black panel to
 * transparent, and its completion calls loadMenu, which caches each element's TransitionHandler
 * and slides the logo in; the logo's completion then slides the buttons in. Pressing play slides
 * the buttons out and either runs the tutorial for a new user or fades to black; that fade's
 * completion calls loadLoop, which swaps the menu canvas for the gameplay canvas. Callbacks are
 * attached to calBackFunNoParameter before the tween that fires them, and most remove themselves
 * when run, so each completion advances the chain only once. The state string decides whether the
 * back key opens the quit confirmation.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Menu : Persistent<Menu>
{

#region Declaring variables

	/// <summary>
	/// Hidden at first; loadLoop activates it when the menu canvas is turned off.
	/// </summary>
	public GameObject GamePlayCanvasParent;

	public GameObject MenuCanvasParent;

	public GameObject gameLogo;

	public GameObject playBtn;

	public GameObject achievementBtn;

	public GameObject shopBtn;

	public GameObject leaderBoardBtn;

	public GameObject freeCoinsBtn;

	public GameObject soundbtn;

	public GameObject settingsBtn;

	/// <summary>
	/// Dimmer behind popups, faded to half alpha when a popup opens and back to zero when it
	/// closes.
	/// </summary>
	public GameObject BlackscreenforWindows;

	public GameObject SettingsPopup;

	public GameObject FreecoinsPopUp;

	public GameObject PopupsContainer;

	/// <summary>
	/// Full-screen panel used for both scene fades; unfadeScreen is the first place its handler is
	/// fetched.
	/// </summary>
	public GameObject BlackPanelForFading;

	private GameObject AdvertisGo;

	private TransitionHandler gamelogoTransitionHandler;

	private TransitionHandler playBtnTransitionHandler;

	private TransitionHandler achievementBtnTransitionHandler;

	private TransitionHandler shopBtnTransitionHandler;

	private TransitionHandler leaderBoardBtnTransitionHandler;

	private TransitionHandler freeCoinsBtnTransitionHandler;

	private TransitionHandler soundbtnTransitionHandler;

	private TransitionHandler settingsBtnTransitionHandler;

	private TransitionHandler NoAdsBtnHandler;

	private TransitionHandler settingsTransitionHandler;

	internal TransitionHandler popupsTransitionHandler;

	private TransitionHandler sceneFadingPanelTransitionHandler;

	/// <summary>
	/// Holds "", "playmode" or "idle"; Update opens the back-key confirmation only for "" or
	/// "idle".
	/// </summary>
	public string state = string.Empty;

	private TransitionHandler BlackScreenTransitionHandler;

#endregion  Declaring Variables

	private void Awake ()
	{

		// Awake runs before Start, so saved data is loaded before the menu reads PlayerData.
		GoogleAnalytics.StartTracking (); 

		Persistent<SaveAndLoad>.Instance.loadData();

		// load interstitial
		Persistent<Advertis>.Instance.RequestInterstitial();

		// -1 is SleepTimeout.NeverSleep, keeping the screen from dimming while the game is open.
		Screen.sleepTimeout=-1;
	}

	// Use this for initialization
	void Start ()
	{
		// Must come first: it assigns sceneFadingPanelTransitionHandler, which loadMenu,
		// getAllReferences and fadeScreen all use.
		unfadeScreen ();

		Persistent<SoundToggler>.Instance.toggle_soundOn ();
	}


	public void loadMenu ()
	{
		// Unsubscribes first so a later completion of the fading panel does not rebuild the menu
		// and add its button listeners a second time.
		sceneFadingPanelTransitionHandler.calBackFunNoParameter-=loadMenu;
		// getreferences for this function
		getAllReferences();


		// add  box listeners
		addTouchListeners();

		Persistent<Advertis>.Instance.HideBanner ();
		Persistent<Advertis>.Instance.ShowInterstitial ();

	} // load menu method ends 

	/// <summary>
	/// Caches each element's TransitionHandler, and intiPosition records a start position for every
	/// element that moveY later animates. It then starts the logo animation, which leads on to the
	/// buttons.
	/// </summary>
	private void getAllReferences ()
	{
		gamelogoTransitionHandler = gameLogo.GetComponent<TransitionHandler> ();
		gamelogoTransitionHandler.intiPosition ();

		playBtnTransitionHandler = playBtn.GetComponent<TransitionHandler> ();
		playBtnTransitionHandler.intiPosition ();

		achievementBtnTransitionHandler = achievementBtn.GetComponent<TransitionHandler> ();
		achievementBtnTransitionHandler.intiPosition ();

		shopBtnTransitionHandler = shopBtn.GetComponent<TransitionHandler> ();
		shopBtnTransitionHandler.intiPosition ();

		leaderBoardBtnTransitionHandler = leaderBoardBtn.GetComponent<TransitionHandler> ();
		leaderBoardBtnTransitionHandler.intiPosition ();

		freeCoinsBtnTransitionHandler = freeCoinsBtn.GetComponent<TransitionHandler> ();
		freeCoinsBtnTransitionHandler.intiPosition ();

		soundbtnTransitionHandler = soundbtn.GetComponent<TransitionHandler> ();
		soundbtnTransitionHandler.intiPosition ();

		settingsBtnTransitionHandler = settingsBtn.GetComponent<TransitionHandler> ();
		settingsBtnTransitionHandler.intiPosition ();

		NoAdsBtnHandler = FreecoinsPopUp.GetComponent<TransitionHandler> ();


		popupsTransitionHandler = PopupsContainer.GetComponent<TransitionHandler> ();
		popupsTransitionHandler.intiPosition ();

		BlackScreenTransitionHandler = BlackscreenforWindows.GetComponent<TransitionHandler> ();

		// Runs only after the fade to transparent has completed; fadeScreen turns the panel back
		// on through setActive:true.
		sceneFadingPanelTransitionHandler.gameObject.SetActive(false);

		AdvertisGo = GameObject.FindGameObjectWithTag ("Advertis");

		createMenuSceneAnimation ();
	}

	private void createMenuSceneAnimation ()
	{
		loadTittleClip ();
	}

	private void loadTittleClip ()
	{
		Debug.Log ("loadTittleClip");
		// Subscribed before moveY, because only a tween started with onCompleteFunction:true calls
		// the callback. The logo reaches y 81 after one second.
		gamelogoTransitionHandler.calBackFunNoParameter += loadButtons;
		gamelogoTransitionHandler.moveY (time:1f, positionY:81f, leanType:LeanTweenType.easeInOutElastic, onCompleteFunction:true);

	}

	void loadButtons ()
	{
		Debug.Log ("load buttons");

		// Removed so that a later completion of the logo tween cannot launch the buttons again.
		gamelogoTransitionHandler.calBackFunNoParameter -= loadButtons;

		// Durations are staggered at 0.8, 1 and 1.2 seconds. Bottom buttons stop between y -268
		// and -279, and the two top buttons stop at y 285.
		playBtnTransitionHandler.moveY (time:0.8f, positionY:-279, leanType:LeanTweenType.easeInOutElastic, onCompleteFunction:false);

		achievementBtnTransitionHandler.moveY (time:1f, positionY:-268, leanType:LeanTweenType.easeInOutElastic, onCompleteFunction:false);

		shopBtnTransitionHandler.moveY (time:1f, positionY:-270, leanType:LeanTweenType.easeInOutElastic, onCompleteFunction:false);

		settingsBtnTransitionHandler.moveY (time:1.2f, positionY:285, leanType:LeanTweenType.easeInOutElastic, onCompleteFunction:false);

		leaderBoardBtnTransitionHandler.moveY (time:1.2f, positionY:-270, leanType:LeanTweenType.easeInOutElastic, onCompleteFunction:false);

		// This tween has no completion callback, so changeStateToIdle stays subscribed and runs
		// when a later sound button tween with one completes (the unload on Play). Until then the
		// state keeps its last value: empty at the first start, which Update also accepts for the
		// back key.
		soundbtnTransitionHandler.calBackFunNoParameter+=changeStateToIdle;

		soundbtnTransitionHandler.moveY (time:1.2f, positionY:285, leanType:LeanTweenType.easeInOutElastic, onCompleteFunction:false);


	}

	private void unloadMenuButtons()
	{
		Debug.Log ("unload buttons");

		// Pushes each button past its resting place: bottom ones to about y -550 to -580, top ones
		// to 600. Only the sound button tween, the longest at 1.2 seconds, fires its completion,
		// running whatever is subscribed at that point.
		playBtnTransitionHandler.moveY (time:0.8f, positionY:-581, leanType:LeanTweenType.easeInOutElastic, onCompleteFunction:false);

		achievementBtnTransitionHandler.moveY (time:1f, positionY:-572, leanType:LeanTweenType.easeInOutElastic, onCompleteFunction:false);

		shopBtnTransitionHandler.moveY (time:1f, positionY:-572, leanType:LeanTweenType.easeInOutElastic, onCompleteFunction:false);

		leaderBoardBtnTransitionHandler.moveY (time:1.2f, positionY:-549, leanType:LeanTweenType.easeInOutElastic, onCompleteFunction:false);

		settingsBtnTransitionHandler.moveY (time:1.2f, positionY:600, leanType:LeanTweenType.easeInOutElastic, onCompleteFunction:false);

		soundbtnTransitionHandler.moveY (time:1.2f, positionY:600, leanType:LeanTweenType.easeInOutElastic, onCompleteFunction:true);
	}

	void addTouchListeners ()
	{

		playBtn.GetComponent<Button> ().onClick.AddListener (() => {

			Persistent<Advertis>.Instance.ShowInterstitial ();

			Persistent<AudioHandler>.Instance.PlaybtnPressSound();

			GoogleAnalytics.Client.SendEventHit("Home Screen","Play","playBtn",1);

			Debug.Log("user data:"+PlayerData.newuser);

			// "playmode" blocks the back-key confirmation until changeStateToIdle runs at the end
			// of the unload tween.
			this.state="playmode";

			// A new user (newuser 0) gets loadTutorial, attached after the unload starts and run
			// when the sound button tween finishes. Any other user starts the fade at once, while
			// the buttons slide out.
			if(PlayerData.newuser==0){
			GoogleAnalytics.Client.SendEventHit("Home Screen","Play","playBtn",1);
			unloadMenuButtons();
			soundbtnTransitionHandler.calBackFunNoParameter+=loadTutorial;
			}
			else{
			GoogleAnalytics.Client.SendEventHit("Home Screen","Play","playBtn",1);
			unloadMenuButtons();
			fadeScreen();
			}
		});

		shopBtn.GetComponent<Button> ().onClick.AddListener (() => {

			Persistent<AudioHandler>.Instance.PlaybtnPressSound();

		});

		achievementBtn.GetComponent<Button> ().onClick.AddListener (() => {

			
			Persistent<AudioHandler>.Instance.PlaybtnPressSound();

			GoogleAnalytics.Client.SendEventHit("Home Screen","Achievements","achievementsBtn",1);

		});

		settingsBtn.GetComponent<Button> ().onClick.AddListener (() => {

			
			Persistent<AudioHandler>.Instance.PlaybtnPressSound();

			// The popup object is activated before the dimmer and SettingPopupHandler animate it
			// in.
			SettingsPopup.SetActive(true);

			activateBlackScreenForWindows();

			Persistent<SettingPopupHandler>.Instance.activateSettingPopup();

		});

		leaderBoardBtn.GetComponent<Button> ().onClick.AddListener (() => {

			
			Persistent<AudioHandler>.Instance.PlaybtnPressSound();


		});

		freeCoinsBtn.GetComponent<Button> ().onClick.AddListener (() => {


			Persistent<AudioHandler>.Instance.PlaybtnPressSound();
			FreecoinsPopUp.SetActive(true);

		}
		);

		soundbtn.GetComponent<Button>().onClick.AddListener(() => {

			Persistent<AudioHandler>.Instance.PlaybtnPressSound();

		});
	}// add touch listeneres ends here


	/// <summary>
	/// Removes itself and then hooks fadeScreen to the tutorial's completion, so a new user ends up
	/// on the same fade path as a returning one.
	/// </summary>
	void loadTutorial ()
	{
		soundbtnTransitionHandler.calBackFunNoParameter -= loadTutorial;
		Persistent<TutorialHandler>.Instance.calbck += fadeScreen;
		Persistent<TutorialHandler>.Instance.activateTutorial ();
	}

	public void MoreGames ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=0000000000000000000");

		GoogleAnalytics.Client.SendEventHit("Engagement","More games","moreg ames",1);
	}

	public void  FollowOnGPlus()
	{
		Application.OpenURL ("https://plus.google.com/+ExampleStudio");

		// A stored "false" becomes "true"; any other stored value is left as it is.
		if(PlayerPrefs.GetString("FollowGPlus")=="false"){
			PlayerPrefs.SetString("FollowGPlus","true");
		}
			GoogleAnalytics.Client.SendEventHit("Engagement","Follow g+","free hints",1);
	}

	public void fadeScreen ()
	{

		// Delegate equality compares invocation lists, so fadeScreen is removed only when it is
		// the sole subscriber. This stops a later tutorial completion from starting a second fade.
		if (Persistent<TutorialHandler>.Instance.calbck == fadeScreen) {
			Persistent<TutorialHandler>.Instance.calbck -= fadeScreen;
		}

		sceneFadingPanelTransitionHandler.calBackFunNoParameter += loadLoop;
		// The panel fades to opaque over one second. Its completion then switches canvases in
		// loadLoop.
		sceneFadingPanelTransitionHandler.changeAlphaValue (time:1f,
		                                                    toTransparenecy:1f, 
		                                                    leanType:LeanTweenType.linear, 
		                                                    onCompleteFunction:true, 
		                                                    setActive:true);

		Persistent<SaveAndLoad>.Instance.savenewuser();
	}
	
	public void unfadeScreen ()
	{

		sceneFadingPanelTransitionHandler = BlackPanelForFading.GetComponent<TransitionHandler> ();

		sceneFadingPanelTransitionHandler.calBackFunNoParameter += loadMenu;
		// The panel clears to alpha 0 over 0.8 seconds. On completion it calls loadMenu, which
		// builds the menu animations.
		sceneFadingPanelTransitionHandler.changeAlphaValue (time:0.8f,
	                                                    toTransparenecy:0f, 
		                                                leanType:LeanTweenType.linear, 
		                                                onCompleteFunction:true,
		                                                setActive:true);
	}

	public void rateUs ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.fruits.shootinggame.archery");

		// Between the two branches, any stored value other than "true" is set to "true" and sends
		// the event once; a stored "true" does nothing.
		if(PlayerPrefs.GetString("Rateus")=="false"){
			PlayerPrefs.SetString("Rateus","true");
			PlayerData.rateus="true";
		
				GoogleAnalytics.Client.SendEventHit("Home Screen","Free Coins","RateUs",1);


		}
	     else if(PlayerPrefs.GetString("Rateus")!="true"){
	      	        PlayerPrefs.SetString("Rateus","true");
			   PlayerData.rateus="true";

			GoogleAnalytics.Client.SendEventHit("Home Screen","Free Coins","RateUs",1);

		 }
		
	}

	public void showLeaderBoard ()
	{

	}//leader board ends



	public void CustomerSupportViaEmail(){
		EnDec endec=new EnDec();
		string siteKeyDec="SITE_KEY_PLACEHOLDER";
		// The device ID is encrypted with EnDec before being placed in the mail subject as a
		// reference ID.
		string ID=endec.Encrypt(Persistent<Native>.Instance.GetDeviceID (),siteKeyDec);

		EtceteraAndroid.showEmailComposer("support@studio.example","FSA Reference ID: "+ID,"Type here", true);
		GoogleAnalytics.Client.SendEventHit("Home Screen","Settings","Drop mail",1);
	}

	public void LikeOnFacebook(){
		Application.OpenURL ("https://www.facebook.com/ExampleStudio");

		// A stored "false" shows the popup and credits 100 coins. Any other value except "true"
		// only sets the flags and sends the event, with no coins. A stored "true" does nothing.
		if(PlayerPrefs.GetString("FBLikeUs") == "false") {
			Persistent<GenericPopUPHandler>.Instance.activateGenericMessage(tittle:"Congrats!",message:"100 coins credited");
			PlayerData.fblike="true";
			PlayerPrefs.SetString("FBLikeUs","true");
			PlayerData._coins+=100;
		}
		else if(PlayerPrefs.GetString("FBLikeUs")!="true"){
			PlayerData.fblike="true";
						PlayerPrefs.SetString("FBLikeUs","true");
						GoogleAnalytics.Client.SendEventHit("Home Screen","Free Coins","LikeOnFb",1);
				}
		
	}

	public void  activateBlackScreenForWindows()
	{
		// The dimmer fades from its current alpha to 0.5 over one second behind a popup, with no
		// completion callback.
		BlackScreenTransitionHandler.changeAlphaValue(time:1f, 
		                                              toTransparenecy:0.5f, 
		                                              leanType:LeanTweenType.linear,
		                                              onCompleteFunction:false,
		                                              setActive:true);
	}

	public void  inactivateBlackScreenForWindows()
	{
		// Fades the dimmer to zero over one second, and setActive:false deactivates it.
		BlackScreenTransitionHandler.changeAlphaValue(time:1f, 
		                                              toTransparenecy:0f, 
		                                              leanType:LeanTweenType.linear, 
		                                              onCompleteFunction:true, 
		                                              setActive:false);
		
	}

	internal void changeStateToIdle ()
	{
		// Removes itself only when it is the sole subscriber, then allows the back key again by
		// setting "idle".
		if (soundbtnTransitionHandler.calBackFunNoParameter == changeStateToIdle) {
			soundbtnTransitionHandler.calBackFunNoParameter -= changeStateToIdle;
		}
		this.state = "idle";
	}

	internal void loadLoop ()
	{
		// loadLoop is taken off the fading panel and off the tutorial callback so that no later
		// completion switches canvases again.
		if (sceneFadingPanelTransitionHandler.calBackFunNoParameter != null) {
			sceneFadingPanelTransitionHandler.calBackFunNoParameter -= loadLoop;
		}

		if (sceneFadingPanelTransitionHandler.calBackFunNoParameter == loadLoop) {
			sceneFadingPanelTransitionHandler.calBackFunNoParameter -= loadLoop;
		}

		if (Persistent<TutorialHandler>.Instance.calbck == loadLoop) {
			Persistent<TutorialHandler>.Instance.calbck -= loadLoop;
		}

		// For a new user the tutorial is still shown behind the now-opaque panel, so it is
		// dismissed before the canvases swap.
		if (PlayerData.newuser == 0) {
			Persistent<TutorialHandler>.Instance.deactivateTutorial (0.1f);
		}
		// Clears menu callbacks before the menu canvas is hidden. GameState then moves from "menu"
		// to "init".
		removeAlllisteners ();
		MenuCanvasParent.SetActive (false);
		GamePlayCanvasParent.SetActive (true);
		Persistent<GameState>.Instance.changeState ("menu", "init");

	}
	
	/// <summary>
	/// Each callback is removed only when it is the handler's sole subscriber, under the same
	/// delegate-equality check used elsewhere.
	/// </summary>
	private void removeAlllisteners ()
	{

		if (Persistent<TutorialHandler>.Instance.calbck == fadeScreen) {
			Persistent<TutorialHandler>.Instance.calbck -= fadeScreen;
		}

		if (sceneFadingPanelTransitionHandler.calBackFunNoParameter == loadLoop) {
			sceneFadingPanelTransitionHandler.calBackFunNoParameter -= loadLoop;
		}

		if (sceneFadingPanelTransitionHandler.calBackFunNoParameter == loadMenu) {
			sceneFadingPanelTransitionHandler.calBackFunNoParameter -= loadMenu;
		}
		
		if (gamelogoTransitionHandler.calBackFunNoParameter == loadButtons) {
			gamelogoTransitionHandler.calBackFunNoParameter -= loadButtons;
		}
		
		if (soundbtnTransitionHandler.calBackFunNoParameter == loadTutorial) {
			soundbtnTransitionHandler.calBackFunNoParameter -= loadTutorial;
		}
		if (Persistent<TutorialHandler>.Instance.calbck == fadeScreen) {
			Persistent<TutorialHandler>.Instance.calbck -= fadeScreen;
		}
	}

	void Update(){
		// On Android, Unity reports the back key as Escape.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Debug.Log ("active"+state);
			if(state == "idle" || state ==string.Empty){
				Persistent<ConfirmHandler>.Instance.activateGConfirmPop();
			}
		}

		// Runs every frame, so the banner stays hidden while this menu is active.
		Persistent<Advertis>.Instance.HideBanner();
	}

}
