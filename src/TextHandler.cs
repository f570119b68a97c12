/*
 * Sets a UI Text's colour; a null Text is only logged and nothing changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextHandler : Persistent<TextHandler> {


		public TextHandler() {

		}
		public void changeFontColor(Text text, Color32 color){


			if (text != null) {
	
						text.color = color;

				} else {
					Debug.Log("error text is null");
				}


		}

		
}
