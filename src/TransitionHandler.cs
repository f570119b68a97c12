/*
 * Drives LeanTween move, fade and counter animations on its own GameObject and routes their
 * completion to caller callbacks. Each start method stores the new tween in the shared tween field
 * and picks one of three completion handlers. onComplete calls calBackFunForChangeState with
 * from_state and to_state, then calBackFunNoParameter. onCompleteNoParam calls
 * calBackFunNoParameter and may hide the object, and noparameterCalBackFun does the same and may
 * also destroy it. The setActive and destroy flags persist between calls, so a value stored by one
 * overload still applies to later tweens that do not reset it.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class TransitionHandler : MonoBehaviour {



		LTDescr tween;


		#region ChangeState
		/// <summary>
		/// Wired to GameState.changeState in Start and intiPosition, so state-change completions
		/// report there unless a caller replaces the delegate.
		/// </summary>
		public Action<String,String> calBackFunForChangeState;
		#endregion
		#region NoParameter
		/// <summary>
		/// Run by all three completion handlers; callers combine handlers with += and -=, so it can
		/// hold several at once.
		/// </summary>
		public Action calBackFunNoParameter;
		#endregion
		#region MyParameters
		private string from_state;

		private string to_state;

		#endregion
		#region ChangeText

		internal Text referenceText;
		/// <summary>
		/// Set only by the four-argument move; when true, noparameterCalBackFun destroys the
		/// GameObject after running its callbacks.
		/// </summary>
		bool destroy;
		Transform myTransform;
		Vector3 myPosition;

		/// <summary>
		/// When false, onCompleteNoParam and noparameterCalBackFun deactivate the object once a
		/// tween ends; it starts true and keeps whatever value the last overload stored.
		/// </summary>
		bool setActive=true;

		#endregion

		/// <summary>
		/// Counts chained shake cycles; camerashakechain resets it to 0 after 16 repeats.
		/// </summary>
		int count=0;


		/// <summary>
		/// Both signs flip before every shake move, so starting from 1 the object alternates
		/// between (-1,-1) and (1,1).
		/// </summary>
		float shakeX=1;
		float shakeY=1;
	void Start(){
	
	
		calBackFunForChangeState = Persistent<GameState>.Instance.changeState;
	
		myTransform = gameObject.transform;
		// The captured start position is where moveMyTransformX and the myPosition-based
		// moveMyTransformY overloads return the object.
		myPosition = myTransform.position;
	}


		public void intiPosition(){

				// Repeats Start's setup on demand, so myPosition can be captured again from the
				// object's current position.
				calBackFunForChangeState = Persistent<GameState>.Instance.changeState;

				myTransform = gameObject.transform;
				myPosition = myTransform.position;
		}
	

		public void setDestroyonComplete(){
				// Acts on whichever tween was started last, so it must be called right after a
				// start method.
				tween.destroyOnComplete = true;
		}

		public void move(float time, Vector2 position,LeanTweenType leanType){

				
		tween = LeanTween.move  (gameObject, position, time);	
		tween.setOnComplete	(noparameterCalBackFun).setEase(leanType);

		}

		/// <summary>
		/// Also activates the object first and records destroy, which noparameterCalBackFun reads
		/// when the move ends.
		/// </summary>
		public void move(float time,Vector2 position,LeanTweenType leanType, bool destroy){
		
				gameObject.SetActive (true);

		tween = LeanTween.move  (gameObject, position, time);	
		tween.setOnComplete	(noparameterCalBackFun).setEase(leanType);//easing equation used to transition to new state
		this.destroy = destroy;
		}
		
		public void moveX(float time, float positionX,LeanTweenType leanType){
		tween = LeanTween.moveX (gameObject, positionX, time);//positionX value for where the item should go on x axis
		tween.setOnComplete(onComplete).setEase(leanType);// see easing equations in LeanTweenType
		}
		public void moveXDelayed(float time,float positionX,LeanTweenType leanType, float delay){
				tween = LeanTween.moveX (gameObject, positionX, time);
				tween.setOnComplete(onComplete).setEase(leanType);
				tween.setDelay(delay);
		}
		/// <summary>
		/// With onCompleteFun false, neither a completion handler nor leanType is applied to the
		/// tween.
		/// </summary>
		public void moveX(float time, float positionX,LeanTweenType leanType,bool onCompleteFun){
				tween = LeanTween.moveX (gameObject, positionX, time);
				if (onCompleteFun) {
						tween.setOnComplete(noparameterCalBackFun).setEase(leanType);
				}
		}
		public void moveY(float time, float positionY,LeanTweenType leanType, string from_state,string to_State){
				 
				gameObject.SetActive(true);
		// to_State is kept in the field so onComplete can pass it to calBackFunForChangeState when
		// the tween ends.
		to_state = to_State;
		tween = LeanTween.moveY (gameObject, positionY, time);
		tween.setOnComplete(onComplete).setEase(leanType);




		}
		public void moveY(float time, float positionY,LeanTweenType leanType, bool onCompleteFunction){
				
				gameObject.SetActive(true);
				tween = LeanTween.moveY (gameObject, positionY, time);
				tween.setEase(leanType);

				if (onCompleteFunction)
						tween.setOnComplete (onCompleteNoParam).setEase (leanType);
		}
		public void moveY(float time, float positionY,LeanTweenType leanType, bool onCompleteFunction,bool setactive){
				
				gameObject.SetActive(true);
				// Installs onCompleteNoParam and stores setactive, so passing false hides the
				// object once it reaches positionY.
				tween = LeanTween.moveY(gameObject, positionY, time);
				tween.setEase(leanType);
				setActive = setactive;
				tween.setOnComplete(onCompleteNoParam).setEase(leanType);

		}
		public void moveMyTransformY(float time,LeanTweenType leanType, string from_state,string to_State){

		to_state = to_State;
		// Targets the fixed Y of 735, not the captured myPosition.
		tween = LeanTween.moveY(gameObject,735f, time);
		tween.setOnComplete(onComplete).setEase(leanType);


		}
		/// <summary>
		/// Goes back to the Y captured in myPosition and clears both states. myPosition must
		/// already be set by Start or intiPosition.
		/// </summary>
		public void moveMyTransformY(float time,LeanTweenType leanType){

				from_state = ""; to_state = "";
				Debug.Log ("inactivate game screen");
				tween = LeanTween.moveY (gameObject, myPosition.y, time);
				tween.setOnComplete (noparameterCalBackFun).setEase (leanType);
		}
		public void moveMyTransformY(float time,LeanTweenType leanType,bool oncompletefunction,bool setactive){
			
				tween = LeanTween.moveY (gameObject, myPosition.y, time);
				setActive = setactive;
				if (oncompletefunction) {
						tween.setOnComplete (onCompleteNoParam).setEase (leanType);
				}
		}
		public void moveMyTransformY(float time ,LeanTweenType leanType, bool setactive){

				from_state = ""; to_state = "";
				setActive = setactive;
				// Also targets the fixed Y of 735, but it finishes through noparameterCalBackFun,
				// which can destroy the object.
				tween = LeanTween.moveY(gameObject,735f, time);
				tween.setOnComplete(noparameterCalBackFun).setEase(leanType);



				
		}

		public void moveMyTransformX(float time,LeanTweenType leanType){
		tween = LeanTween.moveX(gameObject, myPosition.x, time);


		tween.setOnComplete(noparameterCalBackFun).setEase(leanType);

		}
		/// <summary>
		/// The callbacks run before the object is hidden or destroyed, so handlers still see it
		/// active; Unity's Destroy takes effect at the end of the frame.
		/// </summary>
		void noparameterCalBackFun(){
				if (calBackFunNoParameter != null) {
						calBackFunNoParameter ();
				}
				if (!setActive) {
						gameObject.SetActive (false);
				}
				if (destroy) {

			 	
						Destroy (gameObject);
				} 

		}

		public void changeToopac(float time){
		tween = LeanTween.alpha (gameObject.GetComponent<RectTransform> (), 1, time);

		}
		public void changeAlphaValue(float time, float toTransparenecy,LeanTweenType leanType, bool onCompleteFunction, bool setActive){
				gameObject.SetActive (true);
		tween = LeanTween.alpha (gameObject.GetComponent<RectTransform> (), toTransparenecy, time);
		if(onCompleteFunction)
				tween.setOnComplete (onCompleteNoParam);
				this.setActive= setActive;
		}
	public void changeAlphaValue(float time,float toTransparenecy,bool setActive){
				gameObject.SetActive (true);
				tween = LeanTween.alpha (gameObject.GetComponent<RectTransform> (), toTransparenecy, time);
				tween.setOnComplete (onCompleteNoParam);
				this.setActive= setActive;
	}
		public void changeAlphaValue(float time, bool onCompleteFunction){
				gameObject.SetActive (true);
				// Fades towards GameData.transparency_of_blackScreens; completion goes through
				// onComplete, which reports a state change.
				tween = LeanTween.alpha (gameObject.GetComponent<RectTransform> (), GameData.transparency_of_blackScreens, time);//target alpha value
				if(onCompleteFunction)
				tween.setOnComplete (onComplete);
		}

		public void valueTransition(int from,int to, float time,GameObject textparam)
		{
				referenceText = textparam.GetComponent<Text>();
				// Counts the text from 0 up to the value of to over time; for example, to = 250
				// shows each rounded step up to 250.
				tween = LeanTween.value(gameObject, 	TextUpdate_BySlotAniamtion, 0f, to, time);//LeanTween object to track which animation happenig
				
				tween.setOnComplete (onCompleteNoParam);
				
						

				
		}
		void TextUpdate_BySlotAniamtion(float val) {

				// Mathf.RoundToInt rounds halves to the even number, so 12.5 shows as 12 and 13.5
				// as 14.
				referenceText.text = Mathf.RoundToInt(val).ToString();
				
				
		}
		void onCompleteNoParam(){

				if (calBackFunNoParameter != null) {

						calBackFunNoParameter ();
				}
				if (!setActive) {
						gameObject.SetActive(false);
				}

		}
		void onComplete(){

				// The state change is reported before the no-parameter hook runs.
				if (calBackFunForChangeState != null) {

						calBackFunForChangeState (from_state, to_state);
				}
				
				if (calBackFunNoParameter != null) {
						
						calBackFunNoParameter ();
				}

				
		}
		/// <summary>
		/// Each cycle makes two 0.04 s moves; the chain runs the first call plus 16 repeats, so 17
		/// cycles and 34 moves, about 1.36 s in all.
		/// </summary>
		public void shakeEffect() {
				shakeX *= -1;
				shakeY *= -1;
				tween = LeanTween.move (gameObject, new Vector2 (shakeX, shakeY), 0.04f);
				tween.setOnComplete (camerashakemoveContinues2);
		}

		void camerashakemoveContinues2() {
				shakeX = shakeX * -1;
				shakeY = shakeY * -1;
				tween = LeanTween.move (gameObject, new Vector2 (shakeX, shakeY), 0.04f);
				tween.setOnComplete (camerashakechain);
		}
		void camerashakechain() {
				// At count 16 no further shake is started and count returns to 0 for the next
				// shakeEffect.
				if (count < 16) {
						shakeEffect ();
						count++;
				} else {
						count=0;
				}
		}
		void camerashakeEnd() {
				
		}

}
