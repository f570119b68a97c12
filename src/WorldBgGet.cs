/*
 * Handles presses on one world's button, identified by index. A world whose PlayerData.map_array
 * entry is 0 is simply selected. A locked world is bought if coins suffice; otherwise a
 * not-enough-coins popup appears. changeMapStatToSelected turns the previous selection back to
 * SELECT through WorldMap's lists, then shows this world as SELECTED and records it in PlayerData.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class WorldBgGet : MonoBehaviour {


	public GameObject cost_text;
	public GameObject getIt_now;
	public GameObject tick_img;
	public GameObject selected;
	public Sprite bgBtn; 
	public GameObject unlockModeBackground;
	public int index;
		// Use this for initialization
		void Start () {

		
	}
		void addTouchListener(){

				gameObject.GetComponent<Button> ().onClick.AddListener (() => {clickedForSelectBg();
						Persistent<AudioHandler>.Instance.PlaybtnPressSound();
			Debug.Log("clicked here");
					});

		}

		public void clickedForSelectBg(){
		
				if(PlayerData.map_array[index] == 0){
					// The event label is one-based: index 2 sends "World3".
					GoogleAnalytics.Client.SendEventHit ("Game Over Screen", "Worlds", "World" + (index+1).ToString() , 1);
						changeMapStatToSelected();
				return;
				}
				
				// Affordability is checked against GameData.map_array[index], and the amount then
				// subtracted from coins comes from PowerUpsData.map_array[index].
				if (PlayerData._coins >= GameData.map_array [index]) {
					GoogleAnalytics.Client.SendEventHit ("Game Over Screen", "Worlds", "World" + (index+1).ToString() , 1);
						changeMapStatToSelected();
						PlayerData._coins = PlayerData._coins-PowerUpsData.map_array [index];
						PlayerData.selectedBg = index;
						Persistent<AudioHandler>.Instance.playupgrade_sound();
				} else {
						
						(Persistent<GenericPopUPHandler>.Instance).activateNotEnoughCoinsPopUp("World");
					GoogleAnalytics.Client.SendEventHit ("Game Over Screen", "shop offered", "World" + (index), 1);
				}
		
		}
		void changeMapStatToSelected(){
		
				// These lines read the old selectedBg to reset the previous world, so they must
				// run before selectedBg is overwritten with index below.
				Persistent<WorldMap>.Instance.select_text [PlayerData.selectedBg].GetComponent<Text> ().text = "SELECT";
				Persistent<WorldMap>.Instance.select_Img [PlayerData.selectedBg].SetActive (false);
						
				cost_text.SetActive (false);
				getIt_now.SetActive (false);
				selected.SetActive (true);
				Persistent<WorldMap>.Instance.coin_img [index].SetActive (false);
				selected.GetComponent<Text> ().text = "SELECTED";
				Persistent<WorldMap>.Instance.select_Img [PlayerData.selectedBg].SetActive (false);
				(Persistent<WorldMap>.Instance.buttons [PlayerData.selectedBg].GetComponent<Button> ()).image.overrideSprite = Persistent<WorldMap>.Instance.unlockButtonSprite;
				PlayerData.selectedBg = index;
				(gameObject.transform.parent.transform.FindChild ("GetiteNowButton").gameObject.GetComponent<Button> ()).image.overrideSprite = Persistent<WorldMap>.Instance.selectButtonSprite;
				// Marking the world unlocked sends later presses down the free path and lets
				// UpdateMapStatus show it as unlocked.
				PlayerData.map_array [index] = 0;
				tick_img.SetActive (true);

				unlockModeBackground.SetActive (false);
				Persistent<AudioHandler>.Instance.PlaybtnPressSound();
		}

}
