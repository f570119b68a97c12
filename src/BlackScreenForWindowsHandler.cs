/*
 * Dims the screen behind pop-ups through a TransitionHandler on the same object: activation turns
 * the object on at alpha 0.8, and deactivation asks for a fade from 0.8 to 0.
 */
using UnityEngine;

public class BlackScreenForWindowsHandler : Persistent<BlackScreenForWindowsHandler> {

	public TransitionHandler transitionhandler;


    // Use this for initialization
    void Start () {
        transitionhandler = gameObject.GetComponent<TransitionHandler>();
    }

    public void activateBlackScreen(){
        Debug.Log("class ");
        gameObject.SetActive(true);
        transitionhandler.changeAlphaValue(0.8f,0.8f,true);
    }

    public void inactivateBlackScreen()
    {
        transitionhandler.changeAlphaValue(0.8f, 0f, false);
    }
}
