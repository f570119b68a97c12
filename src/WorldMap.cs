/*
 * Keeps a world-selection tab in step with PlayerData. Each world index has parallel entries in
 * the button, text, image and coin lists. UpdateMapStatus gives each world its unlocked or locked
 * look from PlayerData.map_array, where 0 means unlocked, then marks PlayerData.selectedBg as
 * selected. activateWorldTab swaps which of three tab contents is visible and recolours the tab
 * labels, while changeBg applies the chosen world's sprite from WorldBGData.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class WorldMap : Persistent<WorldMap> {

		public List<Sprite> background;
		public List<GameObject>buttons, cost_text, getitnow_text, select_text, select_Img, getitnow_Btns, backGround_btns, coin_img;
		public Sprite unlockButtonSprite, lockButtonSprite, selectButtonSprite;
		public int  selected;
		public GameObject powerUpsChildrenHolder;
		public GameObject WorldChildrenHolder;
		public GameObject CoinsTabParent;
		public GameObject worldBackround;
		

		GameObject worldTabBtn;
		// Use this for initialization
		void Start () {
		initialiseAll ();
		// This must follow initialiseAll, because worldTabBtn is only found by tag there.
		worldTabBtn.GetComponent<Button> ().onClick.AddListener (() => {
			activateWorldTab();
				});
						
		}
		public void initialiseAll(){
		WorldChildrenHolder.SetActive (false);
								UpdateMapStatus ();
				select_Img [PlayerData.selectedBg].SetActive (true);
				select_text [PlayerData.selectedBg].GetComponent<Text> ().text = "SELECTED";
				worldTabBtn = GameObject.FindGameObjectWithTag("World_Tab");
		}

		public void activateWorldTab(){
	
				// The active tab's own button is disabled so it cannot be pressed again, and the
				// other two tab buttons are re-enabled.
				gameObject.GetComponent<Button> ().enabled = false;
				CoinsTabParent.transform.parent.gameObject.GetComponent<Button> ().enabled = true;
				powerUpsChildrenHolder.transform.parent.gameObject.GetComponent<Button> ().enabled = true;
				powerUpsChildrenHolder.SetActive (false);
				WorldChildrenHolder.SetActive (true);
				CoinsTabParent.SetActive (false);
				

				UpdateMapStatus ();
		
				// The active tab label turns white and the inactive ones turn brown (89, 40, 22).
				Persistent<TextHandler>.Instance.changeFontColor(gameObject.GetComponentInChildren<Text>(), new Color32(255,255,255,255));
				Persistent<TextHandler>.Instance.changeFontColor(CoinsTabParent.transform.parent.gameObject.GetComponentInChildren<Text>(), new Color32(89,40,22,255));
				Persistent<TextHandler>.Instance.changeFontColor(powerUpsChildrenHolder.transform.parent.gameObject.GetComponentInChildren<Text>(), new Color32(89,40,22,255));		
				
	}

		public void changeBg(){
				worldBackround = GameObject.FindGameObjectWithTag ("WorldBackGround");

				// Only indices 0 to 3 are mapped; any other selectedBg leaves the current sprite
				// in place.
				if (PlayerData.selectedBg == 0) {
						worldBackround.GetComponent<Image>().overrideSprite = Persistent<WorldBGData>.Instance.sprite1;
		
				} else if (PlayerData.selectedBg == 1) {
						worldBackround.GetComponent<Image>().overrideSprite = Persistent<WorldBGData>.Instance.sprite2;
				} else if (PlayerData.selectedBg == 2) {
						worldBackround.GetComponent<Image>().overrideSprite = Persistent<WorldBGData>.Instance.sprite3;
				} else if (PlayerData.selectedBg == 3) {
						worldBackround.GetComponent<Image>().overrideSprite = Persistent<WorldBGData>.Instance.sprite4;
				}
				
		}
		
		public void UpdateMapStatus()
		{
				
				
				// Every list needs at least map_array.Length entries. For example, map_array
				// {0,1,0,1} with selectedBg 2 leaves worlds 0 and 2 showing SELECT and worlds 1
				// and 3 locked, and then marks world 2 as SELECTED.
				for(int i=PlayerData.map_array.Length, j=0;j<i;j++){


		if( PlayerData.map_array[j] == 0){
			
			changeMapToUnlock(j);
			select_text [PlayerData.selectedBg].GetComponent<Text> ().text = "SELECTED";
			
						
		}
		else{
			changeMapTolock(j);
			
		}
						// These lines repeat on every pass, so whatever the loop did to the
						// selected world, it ends marked with the select sprite.
						select_Img[PlayerData.selectedBg].SetActive(true);
						select_text[PlayerData.selectedBg].GetComponent<Text>().text = "SELECTED";
						Button btns = buttons[PlayerData.selectedBg].GetComponent<Button>();
						btns.image.overrideSprite=selectButtonSprite;
		
	}
				
				
		}
		private void changeMapToUnlock(int i){
		getitnow_text[i].SetActive(false);
		cost_text[i].SetActive(false); 
						Button btns = buttons[i].GetComponent<Button>();
						btns.image.overrideSprite=unlockButtonSprite;
		backGround_btns[i].SetActive(false);			

		select_text[i].SetActive(true);
		select_text[i].GetComponent<Text>().text = "SELECT";

		coin_img[i].SetActive(false);

		}
		private void changeMapTolock(int i){


		getitnow_text[i].SetActive(true);
		cost_text[i].SetActive(true);

		backGround_btns[i].SetActive(true);
		select_text[i].SetActive(false);
		coin_img[i].SetActive(true);
						Button btns = buttons[i].GetComponent<Button>();
						btns.image.overrideSprite=lockButtonSprite;
						select_text[i].SetActive(false);
						select_Img[i].SetActive(false);
						backGround_btns[i].SetActive(true);
						
		}
}
