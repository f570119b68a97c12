/*
 * Makes a physics object that reacts to two LeanTween events shared by every instance that
 * registered in Start. Clicking it broadcasts a jump if J is held, and otherwise a color change
 * that carries its own transform. Collisions pick a random spin that FixedUpdate applies for a
 * short time. Every physics step also pushes the body along its local down axis.
 */
using UnityEngine;

public class EventListenersScatteredCS : MonoBehaviour {
	
	public enum MyEvents {
		CHANGE_COLOR,
		JUMP,
		
		LENGTH
	}
	
	private Vector3 towardsRotation;
	private float turnForLength = 0.5f;
	private float turnForIter;
	private Vector3 fromColor;

	void Awake(){
		// Set in Awake so the limits exist before any instance's Start calls addListener.
		// EVENTS_MAX of 2 covers event ids 0 and 1, the same count as LENGTH.
		LeanTween.LISTENERS_MAX = 100;
		LeanTween.EVENTS_MAX = 2;

		
		fromColor = new Vector3 (GetComponent<Renderer>().material.color.r, GetComponent<Renderer>().material.color.g, GetComponent<Renderer>().material.color.b);
	}
	
	
	void Start () {
		LeanTween.addListener(gameObject, (int)MyEvents.CHANGE_COLOR, changeColor);
		LeanTween.addListener(gameObject, (int)MyEvents.JUMP, jumpUp);
	}

	
	private void jumpUp(LTEvent e){
		GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward*300f);
	}
	
	private void changeColor(LTEvent e){
		Transform target = (Transform)e.data;
		
		// Listeners farther from the clicked object start later: 10 units gives a 0.05 × 10 = 0.5
		// s delay, so the color change ripples outward.
		float dist = Vector3.Distance(target.position, transform.position);
		
		// Green stays 0 and red and blue are random in 0 to 1; the tween runs from the color
		// captured in Awake to this one and back.
		Vector3 toColor = new Vector3(Random.Range(0f, 1f), 0f, Random.Range(0f,1f));

		// using a listener as well as the event grouping system
		LeanTween.value(gameObject, updateColor, fromColor, toColor, 0.8f).setRepeat(2).setLoopPingPong().setDelay(dist * 0.05f);
	}
	
	private void updateColor(Vector3 v){
		GetComponent<Renderer>().material.color = new Color(v.x, v.y, v.z);
	}
	
	void OnCollisionEnter (Collision collision) {
		if(collision.gameObject.layer != 2){
			// The int overload of Random.Range excludes its upper bound, giving a z spin of -180
			// to 179 degrees per second.
			towardsRotation = new Vector3(0f, 0f, Random.Range (-180, 180));
		}
	}
	
	void OnCollisionStay(Collision collision) {
		if(collision.gameObject.layer != 2){
			turnForIter = 0f;
			turnForLength = Random.Range (0.5f, 1.5f);
		}
	}

	void FixedUpdate(){
		if(turnForIter < turnForLength){
			// In FixedUpdate, Time.deltaTime is the fixed step. A z speed of 90 turns the body 1.8
			// degrees per 0.02 s step until turnForIter reaches turnForLength.
			GetComponent<Rigidbody>().MoveRotation(GetComponent<Rigidbody>().rotation * Quaternion.Euler(towardsRotation * Time.deltaTime));
			turnForIter += Time.deltaTime;
		}
		GetComponent<Rigidbody>().AddRelativeForce(Vector3.down * 4.5f);
	}
	
	void OnMouseDown(){
		if(Input.GetKey (KeyCode.J)){
			LeanTween.dispatchEvent((int)MyEvents.JUMP);
		} else {
			LeanTween.dispatchEvent((int)MyEvents.CHANGE_COLOR, transform);
		}
	}
}
