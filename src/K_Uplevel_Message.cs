/*
 * Upgrades the soldier whose SN equals K_Data.sellSn by one level, up to 10, if the saved coins
 * cover its LevelUpCost. On success it charges the coins, saves, refreshes the scroll list, closes
 * the upgrade panel and writes the new level and stats into the text objects. Otherwise it reports
 * that coins are short.
 */
using UnityEngine;
using System.Collections.Generic;

public class K_Uplevel_Message : RSButton2D {

	public GameObject message;

	public GameObject lvText;
	public GameObject att_text;
	public GameObject speed_text;
	public GameObject attcd_text;
	public GameObject health_text;

	public GameObject message_o;

	public Sprite[] images;

	public override void Start () {
		soundName = "";
	}

	public override void touchUpButton() {

		// 播放聲音
		AudioClip clip = Resources.Load("sound_upgrade") as AudioClip;
		Background_Sound_Control.instance.PlaySound(clip);

		List<Soldier> soldierList = GameLoader.instance.saveData.GetSolderList();	//原數值
		Soldier x = null;
		for (int i=0; i < soldierList.Count ; i++) {
			if (soldierList[i].SN == K_Data.sellSn) {

				x = soldierList[i];
			}
		}

		// With no soldier found in the saved list the button does nothing.
		if (x == null) return;
		int k_Lv = x.Level;
		
		if (k_Lv<10) {
			int k_cost = x.LevelUpCost;
			// A cost equal to the coins still passes: 300 coins minus cost 300 is 0.
			if((GameLoader.instance.saveData.Coin-k_cost)>=0){
				// The cost is passed as a negative amount, so 300 becomes -300.
				B_Coin_Control.instance.setMoney(-1*k_cost);

				x.Level = k_Lv+1;
				GameLoader.instance.SaveData();

				TextMesh textM = (TextMesh)lvText.GetComponent(typeof(TextMesh));
				textM.text = (k_Lv+1).ToString();

				// The stats are read after Level is raised and saved, so the labels show the
				// soldier's values after the change.
				int att = x.ATK;
				int spd = x.Speed;
				float cd = x.CD;
				int hp = x.HP;

				K_ScrollItemScript.instance.GenerateObjects();
				
				//關閉升級介面
				message.transform.position = new Vector3(20,0,20);
				message.GetComponent<k_Updrade>().DestroyPre();
				
				//bg_Attack
				TextMesh TextM = (TextMesh)att_text.transform.GetComponent(typeof(TextMesh));
				TextM.text = att.ToString("f0");
				//bg_Speed
				TextMesh SpeTextM = (TextMesh)speed_text.transform.GetComponent(typeof(TextMesh));
				SpeTextM.text = spd.ToString("f0");
				//bg_AttackCD
				TextMesh CDTextM = (TextMesh)attcd_text.transform.GetComponent(typeof(TextMesh));
				CDTextM.text = cd.ToString();
				//bg_HP
				TextMesh HpTextM = (TextMesh)health_text.transform.GetComponent(typeof(TextMesh));
				HpTextM.text = hp.ToString("f0");
				
				// Receives the new level, one above k_Lv.
				message_o.GetComponent<K_Soldier_Data>().RemoveUpdrade(k_Lv + 1);
			}else{
				GameLoader.instance.CostNotEnough(0);
			}
		}

	}
}
