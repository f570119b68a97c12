using UnityEngine;

public class achivemnt : Persistent<achivemnt> {
	/// <summary>
	/// These are plain flags with no logic in this class.
	/// </summary>
	public bool achive1,achive2,achive3,achive4,achive5,achive6,achive7,achive8,achive9,achive10,achive11,achive12,achive13,achive14,achive15,achive16,achive17,achive18,achive19,achive20,achive21,achive22,achive23,achive24,achive25,achive26,achive27,achive28,achive29,achive30;
	
	public int laser, inflate, deflect, timer, tomato, freeze, evilpumpkin;
		// Use this for initialization
		void Start () {

		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
