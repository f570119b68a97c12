/*
 * Casts a ray each frame along the arrow and hands any Fruit it hits, whose setActive is still
 * true, to the parent ArrowController, but only once that arrow's state is set by launch.
 */
using UnityEngine;

public class ArrowHitController : MonoBehaviour {


    [SerializeField]
    private Transform startPos, endpos;
    ArrowController arrowController;

    // Use this for initialization
    void Start () {

        // The parent object must carry ArrowController.
        arrowController = gameObject.transform.parent.GetComponent<ArrowController>();

    }
	
	// Update is called once per frame
	void Update () {

        hitCheck();
    }

    private void hitCheck(){
        Vector2 direction = (endpos.position - startPos.position);
        direction = direction.normalized;



        Debug.DrawLine(endpos.position,startPos.position,Color.green);
        // The ray starts at startPos, points toward endpos and reaches 15 units; only the first
        // collider hit is examined.
        RaycastHit2D ray = Physics2D.Raycast(startPos.position,direction, 15);

        if (ray.collider != null)
        {
            Fruit value = ray.collider.gameObject.GetComponent<Fruit>();
            
            if (value != null)
            {
                if (value.setActive)
                {

                    if (arrowController.state)
                    {
                        // setInactive runs before the splash sound and registerFruitHit.
                        value.setInactive();
                        Persistent<AudioHandler>.Instance.playFruitsSplash();
                        arrowController.registerFruitHit(value, ray.collider);
                    }

                   
                }
            }
        }
    }
}
