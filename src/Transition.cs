/*
 * Runs LeanTween move, scale and rotate animations on its own GameObject and can return it to the
 * position recorded in Start. Most methods start one tween, keep it in tween and invoke the
 * optional callBack when it completes, which lets a caller chain the next step. Two self-driving
 * chains skip callBack: a deflect sequence that slides the object, pauses, flies it off and
 * destroys it, and a shake that bounces it between two points a fixed number of times.
 */
using UnityEngine;
using System;

public class Transition : MonoBehaviour {
    /// <summary>
    /// Each method overwrites this field, so it refers only to the latest tween started.
    /// </summary>
    private LTDescr tween;
    /// <summary>
    /// A null callBack makes completion a no-op. rotateTo, the shake chain and the deflect chain
    /// never invoke it.
    /// </summary>
    public Action callBack;
    /// <summary>
    /// speed, 0.5 by default, is the duration for moveBackY(), resetXByTween, moveToX(endx) and
    /// moveToStartX. Overloads that take a time ignore it.
    /// </summary>
    public float speed = 0.5f, startx, starty;
    private float shakeX = 1f, shakeY = 1f;
    /// <summary>
    /// Counts the shake cycles run after the first one; camerashakechain resets it to 0 when it
    /// stops.
    /// </summary>
    private int count = 0;
    public Vector3 initial_size;
    public float initial_sizY;
    public bool finished = false; 
	// Use this for initialization
	void Start () {
        // startx and starty are world positions recorded once here. The move-back methods target
        // them, so calling those before Start moves toward 0.
        startx = this.gameObject.transform.position.x;
        starty = this.gameObject.transform.position.y;
        initial_size = this.gameObject.GetComponent<RectTransform>().localScale; 
	}

    public void moveToY(float endy) {
        // The duration here is fixed at 0.5 seconds, not read from speed.
        tween = LeanTween.moveY(this.gameObject, endy, 0.5f);
        tween.setOnComplete(onCompleteTween_chain_continues).setEase(LeanTweenType.easeOutBack);
    }

    public void moveToY(float endy, float speedy) {
        tween = LeanTween.moveY(this.gameObject, endy, speedy);
        tween.setOnComplete(onCompleteTween_chain_continues).setEase(LeanTweenType.easeOutBack);
    }
    public void moveYByLean(float y, float time)
    {
        tween = LeanTween.moveY(this.gameObject, y, time);
        tween.setOnComplete(onCompleteTween_chain_continues).setEase(LeanTweenType.easeInOutElastic);    
    }
    public void moveYToMytransform(float time)
    {
        // Same target, ease and callback as moveBackYByeaseinoutelasticToMytransform.
        tween = LeanTween.moveY(this.gameObject, starty, time);
        tween.setOnComplete(onCompleteTween_chain_continues).setEase(LeanTweenType.easeInOutElastic);  
    }
    public void moveXeaseInOutElastic(float x, float time)
    {
        tween = LeanTween.moveX(this.gameObject, x, time);
        tween.setOnComplete(onCompleteTween_chain_continues).setEase(LeanTweenType.easeInOutElastic); 
    }
    public void moveBackY() {
        tween = LeanTween.moveY(this.gameObject, starty, speed);
        tween.setOnComplete(onCompleteTween_chain_continues).setEase(LeanTweenType.easeInBack);
    }
    public void moveBackY(float speedy) {
        tween = LeanTween.moveY(this.gameObject, starty, speedy);
        tween.setOnComplete(onCompleteTween_chain_continues).setEase(LeanTweenType.easeInBack);
    }
    public void moveBackYByeaseinoutelasticToMytransform(float speedy)
    {//easeInOutElastic
        tween = LeanTween.moveY(this.gameObject, starty, speedy);
        tween.setOnComplete(onCompleteTween_chain_continues).setEase(LeanTweenType.easeInOutElastic);
    }
    public void movetween(float movex, float movey, float speed, bool destroy)
    {
        // The speed parameter shadows the field and acts as the duration. If destroy is true,
        // LeanTween removes the object when the tween finishes.
        tween = LeanTween.move(this.gameObject, new Vector2(movex, movey), speed);
        tween.setDestroyOnComplete(destroy);
        tween.setOnComplete(onCompleteTween_chain_continues).setEase(LeanTweenType.linear);
    }
    public void resetXByTween(){
        tween = LeanTween.moveX(this.gameObject, startx, speed);
        tween.setOnComplete(onCompleteTween_chain_continues).setEase(LeanTweenType.easeInBack);
    }
    /// <summary>
    /// Shared completion handler for move and scale tweens; it does the same as onCompleteScaling.
    /// </summary>
    private void onCompleteTween_chain_continues() {
        if (callBack != null)
        {
            callBack();
        }
    }
    public void rotateTo(float rotate, float time){
        // No ease and no completion handler are set, so callBack is not invoked after a rotation.
        tween = LeanTween.rotateZ(this.gameObject, rotate, time);
    }
    public void moveToX(float endx) {
        tween = LeanTween.moveX(this.gameObject, endx, speed);
        tween.setOnComplete(onCompleteTween_chain_continues).setEase(LeanTweenType.easeOutBack);
    }

    public void moveToX(float endx, float speedx) {
        tween = LeanTween.moveX(this.gameObject, endx, speedx);
        tween.setOnComplete(onCompleteTween_chain_continues).setEase(LeanTweenType.easeOutBack);
    }
    public void moveToX(float endx, float speedx, LeanTweenType lean) {
        tween = LeanTween.moveX(this.gameObject, endx, speedx);
        tween.setOnComplete(onCompleteTween_chain_continues).setEase(lean);
    }

    public void moveToStartX() {
        tween = LeanTween.moveX(this.gameObject, startx, speed);
        tween.setOnComplete(onCompleteTween_chain_continues).setEase(LeanTweenType.easeInBack);
    }
    
    public void scaleToFront(float time)
    {
        // Scales to 3.8 on x and y but 2.8 on z.
        tween = LeanTween.scale(this.gameObject, new Vector3(3.8f, 3.8f, 2.8f), time);
        tween.setOnComplete(onCompleteScaling).setEase(LeanTweenType.easeOutBack);
        tween.init();
    }

    public void scaleTo(float time, Vector2 size) {
        tween = LeanTween.scale(this.gameObject, size, time);
        tween.setOnComplete(onCompleteTween_chain_continues).setEase(LeanTweenType.easeOutBack);
    }

    public void scaleTo(float time, Vector2 size, LeanTweenType lean) {
        tween = LeanTween.scale(this.gameObject, size, time);
        tween.setOnComplete(onCompleteTween_chain_continues).setEase(lean);
    }

    public void scaleToBack(float time) {
        tween = LeanTween.scale(this.gameObject, new Vector3(1, 1, 1), time);
        tween.setOnComplete(onCompleteScaling).setEase(LeanTweenType.easeInBack);
    }

    public void scaleToBack(float time, float sizex, float sizey) {
        tween = LeanTween.scale(this.gameObject, new Vector3(sizex, sizey, 1f), time);
        tween.setOnComplete(onCompleteScaling).setEase(LeanTweenType.easeInBack);
    }
    
    public void scaleToNormal(float time) {
        tween = LeanTween.scale(this.gameObject, new Vector3(1, 1, 1), time);
        tween.setOnComplete(onCompleteScaling).setEase(LeanTweenType.easeInBack);
    }
    
    public void scaleToFront(float time, float sizex, float sizey) {
        tween = LeanTween.scale(this.gameObject, new Vector3(sizex, sizey , 1f), time);
        tween.setOnComplete(onCompleteScaling).setEase(LeanTweenType.easeOutBack);
    }

    private void onCompleteScaling() {
        if (callBack != null) {
            callBack();
        }
    }

    public void deflectingTransitionEffectX(float speed) {
        // Starts the deflect chain: a bounce to x = 0, a 0.8 s pause, a 0.09 s move to x = -950,
        // then Destroy. With speed 0.3 the object is gone after about 0.3 + 0.8 + 0.09 = 1.19 s.
        tween = LeanTween.moveX(this.gameObject, 0, speed);
        tween.setOnComplete(waitsomesec).setEase(LeanTweenType.easeInOutBounce);
    }

    private void waitsomesec() {
        // The tweened value from 1 to 2 is never read; only its 0.8 s duration matters, as a delay
        // before the next step.
        tween = LeanTween.value(this.gameObject, 1f, 2f, 0.8f);
        tween.setOnComplete(deflectingTransitionEffect2);
        tween.destroyOnComplete = false;
    }
    private void deflectingTransitionEffect2() {
        tween = LeanTween.moveX(this.gameObject, -950, 0.09f);
        tween.setOnComplete(destroygameobject).setEase(LeanTweenType.easeInOutBounce);
    }

    public void destroygameobject() {
        Destroy(this.gameObject);
    }
    
    public void shakeEffect() {
        // Flipping both signs moves the object to (-1,-1) first, then camerashakemoveContinues2
        // flips them back and moves it to (1,1). These are absolute targets, not offsets, so the
        // object ends at (1,1) with shakeX and shakeY back at 1.
        shakeX *= -1;
        shakeY *= -1;
        
         tween = LeanTween.move(this.gameObject, new Vector2( shakeX, shakeY), 0.04f);
         tween.setOnComplete(camerashakemoveContinues2);
    }
    
    private void camerashakemoveContinues2() {
        shakeX *= -1;
        shakeY *= -1;
        tween = LeanTween.move(this.gameObject, new Vector2( shakeX, shakeY), 0.04f);
        tween.setOnComplete(camerashakechain);
    }
    private void camerashakechain() {
        // One external call runs 17 pairs of moves: the first pair, then one more for each count
        // from 0 to 15. That is 34 moves of 0.04 s, about 1.36 s in all. Resetting count to 0 lets
        // a later call shake again.
        if (count < 16)
        {
            shakeEffect();
            count++;
        }
        else {
            count = 0;
        }
    }

    private void camerashakeEnd() {
    }

	// Update is called once per frame
	void Update () {
	
	}
}
