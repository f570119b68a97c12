/*
 * Rotates a Rigidbody2D-driven object. setRotation stores a target angle that FixedUpdate applies
 * through MoveRotation at each physics step, while rotateZ turns the transform directly and
 * getrotateZ reads its current z angle.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Hand : MonoBehaviour
    {

    GameObject parentofBow;
  
    public Rigidbody2D myrigidBody;
    public float roationAngle = 0.0f;




    void Start()
        {
        myrigidBody = gameObject.GetComponent<Rigidbody2D>();
        }

    public void rotateZ(float angleZ)
        {

        gameObject.transform.Rotate(0f, 0f, angleZ);
        }

    public void setRotation(float angle)
        {
        roationAngle = angle;
        }
    public float getrotateZ()
        {
        return gameObject.transform.eulerAngles.z;
        }
    void FixedUpdate()
        {
        myrigidBody.MoveRotation(roationAngle);
        }
    // Update is called once per frame
    void Update()
        {


        }
    }
