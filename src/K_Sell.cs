/*
 * Sell button: on release it finds the saved soldier whose SN equals K_Data.sellSn. When that
 * soldier's level is 10 or lower, it brings the message object forward, plays its opening
 * animation and shows the soldier's SellCoin in the text object.
 */
using UnityEngine;
using System.Collections.Generic;
using SocketIO;
using GameStatus;

public class K_Sell : RSButton2D {
	public GameObject message;
	public GameObject text;

	public Sprite[] images;





	// Use this for initialization
	public override void Start () {
		string sysLanguage = Application.systemLanguage.ToString();	
		if(sysLanguage.StartsWith("Chinese")){
			gameObject.GetComponent<SpriteRenderer>().sprite = images[0];
		}else{
			gameObject.GetComponent<SpriteRenderer>().sprite = images[0];
		}					
		
	}



	public override void touchUpButton()
	{
		List<Soldier> soldierList = GameLoader.instance.saveData.GetSolderList ();
		Soldier soldier = null;
		// If several soldiers share the SN, the last match wins; with none the button does nothing.
		for (int i = 0; i < soldierList.Count; i++) {
			if(soldierList[i].SN == K_Data.sellSn){
				soldier = soldierList[i];
			}
		}
		if(soldier == null) return;
		int soldierLevel = soldier.Level;
		if(soldierLevel <= 10){
			message.transform.position = new Vector3( 0f, 0f, 10f);
			Animator[] anim = message.transform.GetComponents<Animator>();
			anim[0].Play("k_message_open");
			
			int sellmoney = soldier.SellCoin;
			
			TextMesh t = (TextMesh) text.GetComponent(typeof(TextMesh));
			t.text = sellmoney.ToString();
		}
	}

}
