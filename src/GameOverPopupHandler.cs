/*
 * Runs the game-over popup as a persistent singleton: it slides in and shows the current and best
 * scores, saving a new best, then slides out when Replay or Home is pressed. Each button
 * subscribes a one-shot handler to a TransitionHandler's no-parameter callback, and each handler
 * unsubscribes itself when it runs. Start must run before any other method, because the cached
 * components are null until then.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverPopupHandler : Persistent<GameOverPopupHandler> {
	[SerializeField]
	private GameObject MenuCanvasParent;
	[SerializeField]
	private GameObject GamePlayCanvasParent;
	private TransitionHandler NativeTransitionHandler;
	private TransitionHandler HomeBtnTransitionHandler;
	private TransitionHandler ReplayBtnTransitionHandler;

	[SerializeField]
	private GameObject BestScoreGo;
	[SerializeField]
	private GameObject CurrentScoreGo;
	[SerializeField]
	private GameObject HomeBtn;
	[SerializeField]
	private GameObject ReplayBtn;

	private Text BestScoreGoTxt;
	private Text CurrentScoreGoTxt;

	// Use this for initialization
	void Start() {
		// Caches the TransitionHandler and Text components once, so the show and hide paths don't
		// look them up on every call.
		NativeTransitionHandler = this.gameObject.GetComponent<TransitionHandler>();
		HomeBtnTransitionHandler = HomeBtn.GetComponent<TransitionHandler>();
		ReplayBtnTransitionHandler = ReplayBtn.GetComponent<TransitionHandler>();
		BestScoreGoTxt = BestScoreGo.GetComponent<Text>();
		CurrentScoreGoTxt = CurrentScoreGo.GetComponent<Text>();
	}

	public void toggleParentVisibility(bool isActive) {
		this.gameObject.transform.parent.gameObject.SetActive(isActive);
	}

	public void toggleParentVisibilityOff() {
		this.gameObject.transform.parent.gameObject.SetActive(false);
		NativeTransitionHandler.calBackFunNoParameter-=toggleParentVisibilityOff;
	}
	
	/// <summary>
	/// Re-enables both buttons, which the replay and home handlers disable after use.
	/// </summary>
	public void activateGameoverPopup() {
		toggleParentVisibility(true);

		//toggle btns active
		ReplayBtn.GetComponent<Button>().interactable = true;
		HomeBtn.GetComponent<Button>().interactable = true;

		resetGameendUi();

		// Only a strictly higher score is saved: with a best of 10 and a session score of 12, the
		// best becomes 12 and is saved, while a session score of 10 changes nothing.
		if (PlayerData._bestscore < PlayerData._currentSessionScore) {
			PlayerData._bestscore = PlayerData._currentSessionScore;
			Persistent<SaveAndLoad>.Instance.saveData ();
		}

		updateUi(PlayerData._currentSessionScore, PlayerData._bestscore);

		// Subscribes toggleParentVisibilityOff, which removes itself when it runs.
		NativeTransitionHandler.calBackFunNoParameter+=toggleParentVisibilityOff;
		NativeTransitionHandler.moveY(0.4f, 48, LeanTweenType.easeOutBack, false);
		// Both buttons wait 0.41 s, just after the popup's 0.4 s slide, before they slide in.
		HomeBtnTransitionHandler.moveXDelayed(0.8f, -119,  LeanTweenType.easeOutBack, 0.41f);
		ReplayBtnTransitionHandler.moveXDelayed(0.8f, 58,  LeanTweenType.easeOutBack, 0.41f);

	}

	/// <summary>
	/// Slides the popup and both buttons off screen; callers attach their follow-up work to the
	/// callback first.
	/// </summary>
	public void inActivateGameoverPopup() {
		NativeTransitionHandler.moveY(0.8f, 780, LeanTweenType.easeOutBack, true);
		HomeBtnTransitionHandler.moveXDelayed(0.8f, -801,  LeanTweenType.easeOutBack, 0f);
		ReplayBtnTransitionHandler.moveXDelayed(0.8f, 1151,  LeanTweenType.easeOutBack, 0f);
	}

	public void updateUi(int score,int bestscore) {
		BestScoreGoTxt.text = bestscore.ToString();
		CurrentScoreGoTxt.text = score.ToString();
	}

	public void resetGameendUi() {
		// Blanks both scores to 0.
		BestScoreGoTxt.text = 0.ToString();
		CurrentScoreGoTxt.text = 0.ToString();
	}

	public void replayBtnPressed() {
		Persistent<AudioHandler>.Instance.PlaybtnPressSound ();
		// replayGame runs through the popup's callback once the slide-out set off by
		// inActivateGameoverPopup finishes.
		NativeTransitionHandler.calBackFunNoParameter+=replayGame;
		inActivateGameoverPopup ();
	}

	private void replayGame() {
		// Unsubscribes first, so replayGame runs once for each press.
		NativeTransitionHandler.calBackFunNoParameter-=replayGame;
		Persistent<Advertis>.Instance.ShowInterstitial ();
		Persistent<ObjectClassPool>.Instance.cleanCanvas();
		Persistent<GameState>.Instance.changeState("replay","init");

		GoogleAnalytics.Client.SendEventHit("Game Over Screen","Replay","replayBtn",1);

		// Stays disabled until activateGameoverPopup turns it back on, which blocks repeat
		// replays.
		ReplayBtn.GetComponent<Button>().interactable = false;
	}

	public void homeBtnPressed() {
		Persistent<AudioHandler>.Instance.PlaybtnPressSound ();
		inActivateGameoverPopup ();
		// Removing before adding keeps at most one loadMenu on the fade callback, even after
		// repeated presses, because removing a delegate that isn't subscribed does nothing.
		Persistent<ScreenFadehandler>.Instance.transitionhandler.calBackFunNoParameter-=loadMenu;
		Persistent<ScreenFadehandler>.Instance.transitionhandler.calBackFunNoParameter+=loadMenu;
		Persistent<ScreenFadehandler>.Instance.transitionhandler.changeAlphaValue(0.5f, 1, LeanTweenType.linear, true, true);
		HomeBtn.GetComponent<Button>().interactable = false;
	}

	private void loadMenu() {
		Debug.Log ("load menu");
		Persistent<Advertis>.Instance.ShowInterstitial ();
		GoogleAnalytics.Client.SendEventHit("Game Over Screen","Home","homeBtn",1);
		Persistent<ScreenFadehandler>.Instance.transitionhandler.calBackFunNoParameter-=loadMenu;
		Persistent<ObjectClassPool>.Instance.cleanCanvas ();
		// Shows the menu canvas and hides the gameplay canvas, after the pool is cleared.
		MenuCanvasParent.SetActive (true);
		GamePlayCanvasParent.SetActive (false);
		Persistent<Menu>.Instance.unfadeScreen ();
		Persistent<ObjectClassPool>.Instance.cleanCanvas ();
	}
}
