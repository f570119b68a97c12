/*
 * Draws a line each frame from this object to Centerpoint using the LineRenderer on the same
 * object, on sorting layer "test" at order 1, with both ends at z = 1.
 */
using UnityEngine;

public class linerenderer : MonoBehaviour {
	      public Color c1 = Color.yellow;
	      public Color c2 = Color.red;
	      public int lengthOfLineRenderer = 1;
	private LineRenderer line1;

	public GameObject Centerpoint;
	public GameObject gOParent;
	public float offsetx,offsety;
	// Use this for initialization
	void Start () {
		line1 = gameObject.GetComponent<LineRenderer>();
		line1.sortingLayerName = "test";
		line1.sortingOrder = 1;
	}
	
	// Update is called once per frame
	void Update () {
	
		line1.SetPosition(0, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y ,1));
		line1.SetPosition(1, new Vector3(Centerpoint.transform.position.x , Centerpoint.transform.position.y ,1));
	}
}
