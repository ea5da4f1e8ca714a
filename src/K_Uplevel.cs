/*
 * When released, finds the soldier whose SN equals K_Data.sellSn and, if its level is below 10,
 * brings the upgrade panel forward, plays its opening animation and fills it through
 * k_Updrade.setData.
 */
using UnityEngine;
using System.Collections.Generic;

public class K_Uplevel : RSButton2D {

	public GameObject message;

	public Sprite[] images;


	/// <summary>
	/// Both language branches assign images[0], so images needs at least one entry.
	/// </summary>
	public override void Start () {
		string Lingual = Application.systemLanguage.ToString ();
		if(Lingual.StartsWith("Chinese")){
			gameObject.GetComponent<SpriteRenderer>().sprite = images[0];
		}else{
			//English
			gameObject.GetComponent<SpriteRenderer>().sprite = images[0];
		}
	}

	public override void touchUpButton() {
		List<Soldier> soldierList = GameLoader.instance.saveData.GetSolderList();	//原數值
		Soldier soldier = null;
		for (int i=0; i < soldierList.Count ; i++) {
			// The last soldier matching sellSn is used; with no match the button does nothing.
			if (soldierList[i].SN == K_Data.sellSn) {
				soldier = soldierList[i];
			}
		}
		if (soldier == null) return;
		int k_Lv = soldier.Level;
		
		// At level 10 or above no panel opens.
		if (k_Lv<10) {
			message.transform.position = new Vector3(0,0,10);
			Animator[] anim = message.transform.GetComponents<Animator>();
			anim[0].Play("k_message_open");
			
			message.GetComponent<k_Updrade>().setData();
		}

	}

}
