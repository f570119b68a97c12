/*
 * Shows a tutorial made of totalFrames image frames and slides the whole panel on and off screen
 * through its TransitionHandler. The first call to activateTutorial wires the Left and Right
 * button listeners and then brings the panel in through moveToScreen, which builds the frames from
 * tut_imgs; later calls skip the wiring. Arrow presses slide the current frame out and its
 * neighbour in, and stepping past either end calls tutorialFinished. Leaving goes through
 * deactivateTutorial, whose completion hook destroys the frames and hides the black background.
 * Such hooks remove themselves from calBackFunNoParameter after they run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class TutorialHandler : Persistent<TutorialHandler> {
		/// <summary>
		/// Invoked once at the end of initialiseAllReferences; on the first activation it holds
		/// moveToScreen.
		/// </summary>
		private Action calbackForLoading;
		LTDescr tween1;
		LTDescr tween2;
		public int totalFrames= 2;
		public Sprite[] tut_imgs;

		private List<GameObject> tutorialFrames;
		int currentFrame=0;
		public Action calbck;
		public GameObject blackbackground;

		public TransitionHandler TurorialTransitionHandler;
		GameObject leftbtn;
		GameObject rightbtn;
		/// <summary>
		/// Becomes true once the listeners are wired, so later activations do not add duplicate
		/// listeners.
		/// </summary>
		bool notfistTimeLoading=false;

		public void moveToBack(){

				gameObject.transform.position = new Vector2 (-3, 1000);
		}
		private void initialiseAllReferences(){
				
				leftbtn = gameObject.transform.FindChild ("LeftBtn").gameObject;
				rightbtn = gameObject.transform.FindChild ("RightBtn").gameObject;

		
				gameObject.transform.FindChild ("LeftBtn").gameObject.SetActive (false);
				gameObject.transform.FindChild ("RightBtn").gameObject.GetComponent<Button> ().onClick.AddListener (() => {
						
						Persistent<AudioHandler>.Instance.PlaybtnPressSound();
				// With totalFrames 2, a press on frame 0 moves to frame 1, and a press on frame 1
				// finds 1+1 >= 2 and finishes.
				if(currentFrame+1 >= totalFrames){
						
						Debug.Log("return tutorial finished");
						tutorialFinished();
					return;
				}
				
				currentFrame++;
				
				// The current frame leaves towards x = -2560 while the next one enters from x =
				// 2600, both over 0.7 s.
				tween1 = LeanTween.moveX (tutorialFrames[currentFrame-1], -2560, 0.7f);
				tutorialFrames[currentFrame].SetActive(true);
						
				tutorialFrames[currentFrame].transform.position=new Vector2(2600,0);
				tween2 = LeanTween.moveX (tutorialFrames[currentFrame], 0, 0.7f);
					// Right stays hidden until tweencompletedRight runs, so a second press cannot
					// start while frames are still sliding.
					gameObject.transform.FindChild ("RightBtn").gameObject.SetActive (false);
				
					tween2.setOnComplete(tweencompletedRight);

						});
				gameObject.transform.FindChild ("LeftBtn").gameObject.GetComponent<Button> ().onClick.AddListener (() => {
						

						

						Persistent<AudioHandler>.Instance.PlaybtnPressSound();
						// Pressing Left on frame 0 finishes the tutorial and keeps the index at 0.
						if(currentFrame-1 <0){
								tutorialFinished();
								currentFrame=0;

					return;
				}
					
				currentFrame--;
				
				// This mirrors the Right handler: the current frame leaves towards +2560 and the
				// previous one enters from -2560.
				tween1 = LeanTween.moveX (tutorialFrames[currentFrame+1], 2560  , 0.7f);
				tutorialFrames[currentFrame].SetActive(true);
						
				tutorialFrames[currentFrame].transform.position=new Vector2(-2560,0);

				tween2 = LeanTween.moveX (tutorialFrames[currentFrame], 0, 0.7f);
					gameObject.transform.FindChild ("LeftBtn").gameObject.SetActive (false);
					tween2.setOnComplete(tweencompletedLeft);
						});
		notfistTimeLoading = true;
		if (calbackForLoading != null) {
						calbackForLoading ();
				}

		}

		/// <summary>
		/// Runs as a completion listener of the exit tween, then removes itself so it runs once per
		/// exit. A second exit after the frames are gone has none left to destroy.
		/// </summary>
		private void destroyFrames(){
				if (tutorialFrames != null)
				for (int i = 0; i < totalFrames; i++) {

						if(tutorialFrames[i] != null)
						Destroy(tutorialFrames[i]);


				}
				tutorialFrames = null;
				currentFrame =0;
				TurorialTransitionHandler.calBackFunNoParameter -=destroyFrames;
				turnOffBlackGround();
		}
		private void createFrames(){
		

				Debug.Log ("on create rames");
			if (PlayerData.newuser != 0) {
						leftbtn.SetActive(false);
			}

		
		// This assignment supplies the handler that moveToScreen and deactivateTutorial use.
		TurorialTransitionHandler = gameObject.GetComponent<TransitionHandler>();

		tutorialFrames = new List<GameObject>();
		

		for(int i=0; i< totalFrames; i++){

			// Each frame is a new TutorialFrame prefab instance placed under the Frames child;
			// tut_imgs needs at least totalFrames sprites.
			GameObject frame = Instantiate(Resources.Load("prefabs/TutorialFrame"),new Vector2(0,0), Quaternion.identity) as GameObject;
						
			tutorialFrames.Add(frame);
			frame.transform.SetParent(gameObject.transform.FindChild("Frames"));
			frame.transform.position= gameObject.transform.position;//set to origin of canvas
			frame.GetComponent<Image>().overrideSprite = tut_imgs[i];
						
			// Only frame 0 starts visible; the others are shown when an arrow slides them in.
			if(i!=0){//you the image thats not first should be turned off
							frame.SetActive(false);
						}
		}
				}

		private void tutorialFinished(){
						Debug.Log("on tutorial finished");
		// Runs calbck, then removes Menu.loadLoop from it so a later finish does not call it
		// again; without calbck the panel slides out.
		if (calbck != null) {

						calbck();
						calbck-=Persistent<Menu>.Instance.loadLoop;
				} else {


						deactivateTutorial ();
				}

				}

		private void completedTutorial(){
			
		if (calbck != null) {
			
			calbck ();
			
		} else {
			
			
			deactivateTutorial ();
		}
		
	}



		public void deactivateTutorial(){//basically move the tutorial screen out of sight
		
				// Subscribed before the slide starts, because this moveY overload finishes in
				// onCompleteNoParam, which runs destroyFrames and then hides the panel, since
				// setactive is false.
				TurorialTransitionHandler.calBackFunNoParameter += destroyFrames;



				TurorialTransitionHandler.moveY (0.8f, 1000, LeanTweenType.easeInBack,false,false);

		}
		public void deactivateTutorial(float time){//basically move the tutorial screen out of sight
		
				TurorialTransitionHandler.calBackFunNoParameter += destroyFrames;
				
				
				
				TurorialTransitionHandler.moveY (time, 1000, LeanTweenType.easeInBack,false,false);
				
		}
		private void tweencompletedRight(){
				// Right always comes back; Left returns only when a previous frame exists, as for
				// currentFrame 1.
				gameObject.transform.FindChild ("RightBtn").gameObject.SetActive (true);
				if (currentFrame-1 >= 0) {
						
						gameObject.transform.FindChild ("LeftBtn").gameObject.SetActive (true);
						
				}
		}
		private void tweencompletedLeft(){
				
				
				// Each arrow comes back only if a neighbour exists, so with totalFrames 2 at frame
				// 0 only Right is re-enabled.
				if (currentFrame-1 >= 0) {
						
						gameObject.transform.FindChild ("LeftBtn").gameObject.SetActive (true);
						
				}
				if (currentFrame +1 < totalFrames) {
						
						gameObject.transform.FindChild ("RightBtn").gameObject.SetActive (true);
				}
		}
		public void setActive(){
		
		gameObject.SetActive (true);
		}
		public void setInactive(){
		
		gameObject.SetActive (false);
		}

		public void activateTutorial(){ 
				Debug.Log ("on tutorial");
				gameObject.SetActive (true);
				// On the first call, moveToScreen waits in calbackForLoading until the listeners
				// are wired.
				if (notfistTimeLoading == false) {
						Debug.Log ("on first time loading");
										calbackForLoading += moveToScreen;
		
		initialiseAllReferences();
				}
				else{
					Debug.Log ("sceon move to screen");
						moveToScreen();
				}
				

}
internal void turnOnBlackGround(){
				// It removes itself first, so it runs once per entrance.
				TurorialTransitionHandler.calBackFunNoParameter-=turnOnBlackGround;
				blackbackground.SetActive(true);

}


		internal void turnOffBlackGround(){
				TurorialTransitionHandler.calBackFunNoParameter-=turnOffBlackGround;
				blackbackground.SetActive(false);
				
		}


public void moveToScreen(){
				Debug.Log ("move to screen create frames");
				createFrames ();
				// The black background turns on only after the panel reaches y = 0 (0.5 s);
				// setactive true keeps the panel visible.
				TurorialTransitionHandler.calBackFunNoParameter += turnOnBlackGround;
				TurorialTransitionHandler.moveY (0.5f, 0, LeanTweenType.easeOutBack,false,true);
				
						}
		public void moveBack(){


}
}
