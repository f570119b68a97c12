/*
 * Keeps the vibration label and setting in step. Each toggle rewrites the child Text,
 * PlayerData.Vibrate_isOn and the PlayerPrefs key vibrateIsOn (1 on, 0 off), and Start applies the
 * off state when the flag is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class Vibrate_toggle : MonoBehaviour {

		// Use this for initialization
		void Start () {
	
			if (!PlayerData.Vibrate_isOn)
				toggle_VibrateOfF();
		
	}
		public void toggle_VibrateOn(){
		
			gameObject.GetComponentInChildren<Text>().text = "Vibrate On" ;
				PlayerData.Vibrate_isOn=true;
				PlayerPrefs.SetInt ("vibrateIsOn", 1);


		
				
		}

		public void toggle_VibrateOfF(){
		
				gameObject.GetComponentInChildren<Text>().text = "Vibrate Off" ;
				PlayerData.Vibrate_isOn=false;
				PlayerPrefs.SetInt ("vibrateIsOn", 0);


		}


	
		// Update is called once per frame
		void Update () {
	
	}
	

	}
