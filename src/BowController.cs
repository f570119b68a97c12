/*
 * Drives the bow. A press that lands on the ControlRange collider starts control; dragging rotates
 * the hand pivot and pulls the arrow holder back up to a maximum stretch, and release fires the
 * current arrow. After bowresetTime it creates the next arrow and either takes one from the stock
 * or, when the last arrow is spent, switches GameState to "gameover" and shuts down running
 * effects. Input is read only while GameState.state is "loop", bowActive is true and at most one
 * touch is down. Other classes change the stock through incrementArrow and setArrowCount and the
 * reload delay through bowresetTime.
 */
using UnityEngine;
using System.Collections;
using System;
public class BowController : Persistent<BowController> {
    
    private bool bowActive;
    /// <summary>
    /// Set only when a press begins on the ControlRange collider, so drags that start elsewhere
    /// neither aim nor fire.
    /// </summary>
    private bool canControl;
    public Transform pivot;
    Transform
        TargetVector,
        resetPositionOfArrow;

    private Hand PivotClass { get; set; }

    public GameObject arrow;

    GameObject  arrowprefab;
    GameObject bowpivotGo;
    GameObject ArrowHolder;
    GameObject MaximumHold;

    private float Maximumstretch;
    private float userHoldDistance;
 
    GameObject controlRange;
    private float touchCentreXPoint;
    private float touchCentreYPoint;

    private Vector3 touchPosision,
                    mousestart,
                    direction,
                    userDirection;

    /// <summary>
    /// Delay between firing and the next arrow; Freeze sets it to 0.1 and restores 0.65 on its
    /// natural end or 0.25 when forced off.
    /// </summary>
    public float bowresetTime = 0.65f;
    private int _remainingArrows;
    /// <summary>
    /// Resource path loaded by createArrow, so it must name a loadable prefab before Start runs.
    /// </summary>
    public string arrowName = string.Empty;

    /// <summary>
    /// Invoked without a null check at game over, so it must be assigned before the last arrow is
    /// fired.
    /// </summary>
    public Action clearGamePlayScreen;

    TransitionHandler transitionHandler;
    public GameObject Freez1, Freez2;


    internal void activateBow()
    {
        // activateBow and inActivateBow differ only in the x value given to the parent's
        // TransitionHandler: -444 versus -850.
        transitionHandler.moveX(0.5f, -444f, LeanTweenType.easeInBack);
    }

    internal void inActivateBow()
    {
        transitionHandler.moveX(0.5f, -850f, LeanTweenType.easeInBack);
    }

    public void incrementArrow(int number){
        _remainingArrows += number;
    }


    public void setArrowCount(int number)
    {
        _remainingArrows = number;
    }


    public void setBowActive(){
        bowActive = true;
    }

    public int getArrowCount()
    {
        return _remainingArrows;
    }

    /// <summary>
    /// Each tag must exist in the scene; FindGameObjectWithTag returns null otherwise and the
    /// following .transform throws.
    /// </summary>
    private void initialiseAllReferences()
    {
        // initialising all needed object references

        // pivot
        pivot = GameObject.FindGameObjectWithTag("pivot").transform;
        //mid string
        resetPositionOfArrow = GameObject.FindGameObjectWithTag("midstring").transform;
        // targetVector
        TargetVector = GameObject.FindGameObjectWithTag("targetvector").transform;
        //Hand class
        PivotClass = pivot.GetComponent<Hand>();
        // Arrow Holder
        ArrowHolder = GameObject.FindGameObjectWithTag("ArrowHolder");
        //maximum hold
        MaximumHold = GameObject.FindGameObjectWithTag("maximumhold");
        // contriol range
        controlRange =  GameObject.FindGameObjectWithTag("ControlRange");
    }

	void Start () {
        // References come first because createArrow parents the new arrow to ArrowHolder.
        initialiseAllReferences();
        createArrow();

        transitionHandler = gameObject.transform.parent.gameObject.GetComponent<TransitionHandler>();
        addTouchListeners();
        
    }

    private void addTouchListeners()
    {
    }

    /// <summary>
    /// The added ArrowController fetches its Rigidbody2D in its own Start and keeps it kinematic
    /// until launch.
    /// </summary>
    private void createArrow(){
        arrowprefab = Instantiate(Resources.Load(arrowName), new Vector3(0, 0), Quaternion.identity) as GameObject;
        arrowprefab.transform.SetParent(ArrowHolder.transform);
        arrowprefab.transform.position = ArrowHolder.transform.position;
        arrowprefab.transform.localRotation = Quaternion.identity;
        arrowprefab.AddComponent<ArrowController>();
        bowActive = true;
    }

    // Update is called once per frame
    void Update () {
        // A second finger or a bow that is reloading blocks all input handling.
        if(Input.touchCount > 1 || ! bowActive)
        {
            return;
        }


        if (Persistent<GameState>.Instance.state == "loop")
        {
            //  returns the point from where user has pressed on screen 
            if (Input.GetButtonDown("Fire1"))
            {
                touchPosision = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                // Store initial match in order to get distance of mouse start position and mousend position
                mousestart = Input.mousePosition;

                // assign rayhit obje
                RaycastHit2D checkControl = Physics2D.Raycast(touchPosision, Vector2.zero);
                // Check if user has selected 

               
                if (checkControl.collider != null)
                {
                    // A zero-direction raycast reports the collider under the pressed point.
                    if (checkControl.collider.tag == "ControlRange")
                    {
                        // Enable bow control
                        canControl = true;
                    }
                }
            }
            //Bow control has been activated
            if (Input.GetButton("Fire1") && canControl)
            {
                // control with device
                touchPosision = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // control by rotating
                float angleAssign = Mathf.Atan2((pivot.position.y - touchPosision.y) * 10, (pivot.position.x - touchPosision.x) * 10);
                float angle = Mathf.Rad2Deg * angleAssign;
                if (angle > -50f && angle < 70f)
                {
                    PivotClass.setRotation(angle);
                }

                //  call function to drag arrow
                draggingArrow();
            }

            //Bow control has beenn turned off by user 
            if (Input.GetButtonUp("Fire1") && canControl && Persistent<GameState>.Instance.state == "loop")
            {
                canControl = false;
                // Fire runs before bowActive is cleared; bowActive stays false until
                // waitForBowReseting reloads.
                Fire();
                bowActive = false;
               
            }

            
        }

        
    }

    /// <summary>
    /// The holder is pulled along the line from the mid-string toward MaximumHold by the pointer's
    /// distance from controlRange, capped at the mid-string to MaximumHold distance. With a stretch
    /// of 2 and a pointer 3 units away, the holder sits 2 units back.
    /// </summary>
    private void findArrowDirection(){

        //get arrow start direction
        direction = resetPositionOfArrow.localPosition - MaximumHold.transform.localPosition;
        // Maximum holding arrow distance
        Maximumstretch = direction.magnitude;
        direction = direction.normalized;


        //User dragging time
        userDirection = controlRange.transform.position- Camera.main.ScreenToWorldPoint(Input.mousePosition);
        userHoldDistance = userDirection.magnitude;
        userDirection = userDirection.normalized;


        float drag;

        if (userHoldDistance > Maximumstretch)
        {
            drag = Maximumstretch;
        }
        else
        {
            drag = userHoldDistance;
        }
        ArrowHolder.transform.localPosition = drag * direction*-1;

    }

    private void draggingArrow(){
        findArrowDirection();
        Vector3 mouseend = Input.mousePosition - mousestart;
        float mouseLen = mouseend.magnitude;
    }

    // User this method to shoot Arrow
    void Fire()
    {
        // This vector is not normalized, so a longer pull leaves the holder farther from
        // TargetVector and gives a faster arrow once launch scales it by ArrowSpeed.
        Vector2 velocity = GetDirectionFromResetPosition();
        lastInitBeforeLaunch(velocity);
        Persistent<AudioHandler> .Instance.playarrowSound();
        ArrowHolder.transform.position = resetPositionOfArrow.position;
        resetBow();
        StartCoroutine(waitForBowReseting());
    }

    private void resetBow(){
    }

    IEnumerator waitForBowReseting(){
        
        yield return new WaitForSeconds(bowresetTime);
        createArrow();
        // The check runs after the delay: with 1 arrow left, 1 - 1 = 0 ends the game and leaves 0,
        // while with 2 left the count drops to 1 and the bow reactivates. Under default times the
        // arrow settles its multi-hit bonus at 0.5, before the 0.65 delay ends, so an earned arrow
        // is counted in time. Under freeze's 0.1 delay it is not.
        if (_remainingArrows - 1 <= 0){
            _remainingArrows += -1;

            // Time scale returns to 1 here in case a freeze had slowed it.
            Time.timeScale = 1f;
            Persistent<BlackScreenForWindowsHandler>.Instance.activateBlackScreen();

            clearGamePlayScreen();

            bowActive = false;
            Persistent<GameState>.Instance.state = "gameover";

            Persistent<Laser>.Instance.turnOffLaser();


            Persistent<ObjectClassPool>.Instance.turnOffInflatorEffect();

            Persistent<ObjectClassPool>.Instance.wait_And_do_after_FruitsFallDown("gameover");

           
        }
        else{
            _remainingArrows += -1;
            bowActive = true;
        }

    }

    void lastInitBeforeLaunch(Vector2 v0){
        // isKinematic is cleared before launch so the velocity set there moves the arrow under
        // physics.
        arrowprefab.GetComponent<ArrowController>().rigidbdy.isKinematic = false;
        arrowprefab.GetComponent<ArrowController>().launch(v0,arrowprefab.transform);
        resetBow();
    }


    // onFire Completed
    IEnumerator OnFireCompleted()
    {
        yield return new WaitForSeconds(3);
    }

    Vector2 GetDirectionFromResetPosition(){
        return TargetVector.position - ArrowHolder.transform.position;
    }
}
