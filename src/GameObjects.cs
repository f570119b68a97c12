/*
 * Holds inspector-assigned references to the gameplay HUD, the start counter, the pause popup and
 * several black screen overlays, which other scripts reach through the singleton.
 */
using UnityEngine;

public class GameObjects : Persistent<GameObjects>
    {
    public GameObject HUD_GamePlay;
    public GameObject GameStartCounterAnimation;
    public GameObject pausePopup;
    public GameObject BlackScreenForWindows;
    public GameObject blackScreenCompleteFading;
    public GameObject blackScreen;
    public GameObject blackScreenForFreeze;
    public GameObject blackScreenforInflate;
    public GameObject blackScreenForLaser;


    void Start()
        {
        }
    void Update()
        {

        }
    }
