/*
 * Shows a floating number: activateClip colors and fills a child named "Text", tweens the object
 * up by 100 units over 1.1 seconds, and destroys it when the tween completes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultipleHitClip : MonoBehaviour
{

	private Transform text;

	private LTDescr tweenmovey;

	private LTDescr tweenalpha;

	// Use this for initialization
	void Start ()
	{
	
	}

	public void activateClip (int number, string comment,Color32 color)
	{
		
			// Target is the current world y plus 100, so the number rises the same distance
			// wherever it spawns.
			float tomove = gameObject.transform.position.y + 100;

			text = gameObject.transform.FindChild ("Text");

			text.GetComponent<Text> ().color = color;
			
			text.GetComponent<Text> ().text = number.ToString ();
			
			tweenmovey = LeanTween.moveY (gameObject, tomove, 1.1f);

			tweenmovey.setOnComplete (onComplete);

			
	}

	void onComplete ()
	{
		Destroy (gameObject);
	}

	void resetScaleCompleted ()
	{
		Destroy (gameObject);
	}
}
