/*
 * Animates a splash overlay that starts hidden at scale zero. turnOnTomatoSplash sets
 * tomatoeffect, grows the overlay to full size in 0.2 s, drifts it down to y = -1200 over 10 s and
 * fades it out over PlayerData.tomato_duration. When the drift or the fade completes,
 * tomatoeffectCompleted clears tomatoeffect and shrinks the overlay back to zero.
 */
using UnityEngine;
public class TomatoSplash : Persistent<TomatoSplash> {

		LTDescr tween;
		LTDescr tweenalpha;
		float startx,starty,endx,endy;
		public bool tomatoeffect;

		void Start () {

				startx = gameObject.transform.position.x;
				starty = gameObject.transform.position.y;

				tween = LeanTween.scale (gameObject, new Vector3 (0, 0, 0), 0.01f);

		}

		public void turnOnTomatoSplash(float duaration){
				tomatoeffect=true;
				LeanTween.scale (gameObject, new Vector3 (1, 1, 1), 0.2F);
				tween = LeanTween.moveY (gameObject, -1200, 10);
				tween.setOnComplete(tomatoeffectCompleted);

				// The last splash faded out, so this one comes back opaque first. The duaration
				// argument is ignored and the fade length comes from PlayerData.tomato_duration.
				LeanTween.alpha (gameObject, 1, 0);
				tweenalpha = LeanTween.alpha (gameObject, 0,  PlayerData.tomato_duration);
				tweenalpha.setOnComplete(tomatoeffectCompleted);

		}
		void splashtoscreencomplted(){
				
				gameObject.transform.position = new Vector2 (0, 0);

		}
		void resetSplash(){
				gameObject.transform.position = new Vector2 (startx, starty);

		}
	void tomatoeffectCompleted()
	{
		tomatoeffect = false;
		reset();
		
	}


		void reset(){
				
				// Shrinks to zero over 0.5 s, then splashtoscreencomplted moves the object to (0,
				// 0).
				tween = LeanTween.scale (gameObject, new Vector3 (0, 0, 0), 0.5f);
				tween.setOnComplete(splashtoscreencomplted);
		}

}
