/*
 * Drives one launched fruit. Start caches the Rigidbody2D and its starting gravity scale, then
 * calls init, which picks a spin direction and pushes the body upward and sideways toward x 60
 * with random force based on GameData.forceY. setPosition parks the fruit, kinematic, at a given
 * spot and restarts its three-second age, so init must follow before it moves again. FixedUpdate
 * tilts the sprite with vertical speed, randomizes gravity once the rise slows, and counts the age
 * down. After the age runs out, the fruit deactivates once it falls below the screen, and it
 * unregisters from the pool when it was flagged through the three-argument setName.
 */
#region using
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.SceneManagement;
#endregion

public class Fruit : MonoBehaviour
    {
    public string Name= string.Empty;
    public Rigidbody2D rigidbdy;
    public int Index;
    public bool setActive = false;
    /// <summary>
    /// Seconds left before the off-screen check may deactivate the fruit. setPosition and resetAge
    /// set it to 3, and FixedUpdate reduces it by Time.deltaTime.
    /// </summary>
    float age = 3.0f;
    private int rotationDirection;
    public int forceX;
    public int forceY;
    System.Random rand = new System.Random();
    private Vector3 gravity;
    private float gravityscale;
    private LTDescr tweenScale1;
    private LTDescr tween;
    public string piplelineto = string.Empty;

    private void Start()
        {
        rigidbdy = gameObject.GetComponent<Rigidbody2D>();
        rigidbdy.isKinematic = true;
        rigidbdy.drag = 0.8f;
       gravityscale = rigidbdy.gravityScale;
        init();
        }
    public void setName(string name,int index)
        {
        Name = name;
        Index = index;
        setActive = true;
        }

    public void setName(string name, int index,bool power_or_obstacle)
        {
        Name = name;
        Index = index;
        setActive = true;
        powerfruit_or_obstacle = power_or_obstacle;
        }


    public void init()
        {
        // rand.Next(1, 11) returns 1 to 10, five even and five odd values, so each spin direction
        // has an equal chance.
        if (rand.Next(1, 11) % 2 == 0) rotationDirection = -1;
          else rotationDirection = 1; 

        forceY = GameData.forceY;
        rigidbdy.isKinematic = false;
        gameObject.SetActive(true);
        // The upper bound of Next is exclusive, so this yields 1.
        _rotation = rand.Next(1, 2);
        int randy = forceY+RandomLetter.getRandomNumber(forceY ,5000);
        // A fruit right of x 60 is pushed left and one left of it is pushed right. At exactly 60
        // neither branch runs, and forceX keeps its earlier value.
        if (gameObject.transform.position.x>60)
            {
            forceX = RandomLetter.getRandomNumber(-1000, -700);

            }
        else if (gameObject.transform.position.x<60)
            {
            forceX = RandomLetter.getRandomNumber(700, 1500);

            }
        rigidbdy.AddForceAtPosition(new Vector2(forceX, randy), rigidbdy.transform.position);
        }

    public void setPosition(float x, float y)
        {
        
        gameObject.SetActive(true);
        setActive = true;
        gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, RandomLetter.getRandomNumber(30,100)));
        gameObject.transform.position = new Vector2(x, y);
        age = 3.0f;
        rigidbdy.isKinematic = true;
        }

    public void resetPysicsData()
        {
            rigidbdy.gravityScale = gravityscale;
        setActive = true;
        }
    public void resetAge()
        {
        age = 3.0f;
        }
    private void FixedUpdate()
    {
        // Tilt follows vertical speed. With velocity.y 30 and direction -1, the z angle is 1 * (30
        // / 3) * -1 = -10 degrees.
        rigidbdy.transform.rotation = Quaternion.Euler(new Vector3(0, 0,  _rotation* (rigidbdy.velocity.y / 3) * rotationDirection));
        if(rigidbdy.velocity.y < 10) {
            rigidbdy.gravityScale =RandomLetter.getRandomNumber(GameData.gravityscale - 10, GameData.gravityscale);
            }
       
        age -= Time.deltaTime;
        isItOnScreen();

    }



    public void setInactive()
        {
        rigidbdy.isKinematic = true;
          gameObject.SetActive(false);
        if(powerfruit_or_obstacle)   Persistent<ObjectClassPool>.Instance.unRegisterPowerUpfruit(Index);
        setActive = false;
        }

    private int _rotation;
    public bool resizestat =false;
    internal void destroy()
        {
        Destroy(gameObject);
        }

    internal Action calBackFun;
    private bool powerfruit_or_obstacle;
    public Action clearGameScreen;

    private void isItOnScreen()
        {
        if (age < 0)
            {
            // The world y is compared with the negative screen pixel height. With a height of 1080
            // the fruit turns off below y -1080.
            if (gameObject.transform.position.y < Screen.height * -1) setInactive();
            }
        }
    }
