/*
 * Runs a three-step start countdown. It creates three counter icons at zero scale, pops one up to
 * full size every 0.8 seconds starting from the highest index, and calls calback after the last.
 * Separately, while GameState is "idle", Update runs a 3-second timer that hides the object,
 * clears the text and calls calback when it runs out.
 */
using UnityEngine;
using UnityEngine.UI;
public class Counter : Persistent<Counter> {

    Text _text;
    float timeLeft = 3;
    LTDescr tweenScale1;
    int count = 2;
    public System.Action calback;

    /// <summary>
    /// Indices 0 to 2 hold counter_1 to counter_3.
    /// </summary>
    GameObject[] counterIcons = new GameObject[3];

    void Start () {
         Time.timeScale = 1.0f;
         _text = gameObject.GetComponentInChildren<Text>();
    }

    void createcounterIcons(){

        GameObject go;

        for (int i = 1; i <= 3; i++ ){
            
            go = Instantiate(Resources.Load(PrefabPath.gamestartercounterpath+"counter_"+i), new Vector3(0, 0), Quaternion.identity) as GameObject;

            go.transform.localScale = new Vector2(0, 0);
            go.transform.SetParent(gameObject.transform);
            counterIcons[i-1] = go;

        }

    }
    
    void scaleffect(){
        count = 2;
        
        createcounterIcons();
        // With count starting at 2, ticks show counter_3, counter_2 and counter_1, and the fourth
        // tick finds -1, cancels the repeat and calls calback about 2.4 seconds after the first
        // tick.
        InvokeRepeating("startcount", Time.deltaTime, 0.8f);
        
    }

    void startcount()
    {
        if (count < 0){
            CancelInvoke("startcount");
            calback();
        }

        if (count >=0 ){

            tweenScale1 = LeanTween.scale(counterIcons[count], new Vector3(1f, 1f, 1f), 0.8f);
            tweenScale1.setEase(LeanTweenType.easeOutBack);
            // Each icon is destroyed when its tween ends, so every run builds fresh icons.
            tweenScale1.setDestroyOnComplete(true);
            
            
        }

        count--;
       
    }

    void resetScaleCompleted(){
        scaleffect();
    }

    public void activateCounter(){
        // Restarting the idle timer lets a new activation get the full 3 seconds.
        timeLeft = 3;
        
        gameObject.SetActive(true);
        scaleffect();

    }

    public void inactivateCounter(){
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (Persistent<GameState>.Instance.state == "idle")
        {
            timeLeft -= Time.deltaTime;

            if (_text != null)
                _text.text = string.Empty;

            if (timeLeft < 0)
            {
                gameObject.SetActive(false);
                tweenScale1 = null;
                if (calback != null)
                    calback();
            }
        }
    }
}
