/*
 * Fills the upgrade panel for the soldier whose serial number is held in K_Data.sellSn, which
 * K_TeamData.setData stores when an entry is set with isClicked. setData finds that soldier in the
 * saved soldier list and checks the party for the same SN. It then shows portrait, name, level,
 * cost and level-up cost, writes the soldier's stored stats, and beside them writes values derived
 * from the Generator base values for the soldier's type. Attack and health are scaled by level,
 * while speed and cooldown are copied from the base values unchanged.
 */
using UnityEngine;

public class k_Updrade : MonoBehaviour {
	
	public GameObject listImage;
	public GameObject listName;
	public GameObject listLvText;
	public GameObject bearhead_text;
	public GameObject partyMark;
	public GameObject partyBg;
	
	public GameObject att_text;
	public GameObject speed_text;
	public GameObject attcd_text;
	public GameObject health_text;
	
	public GameObject up_att_text;
	public GameObject up_speed_text;
	public GameObject up_attcd_text;
	public GameObject up_health_text;
	
	public GameObject money_text;
	public GameObject pre;

	
	public Sprite[] images;
	public Sprite[] names;
	public Sprite[] names_en;
	public Sprite[] image_team;
	
	public GameObject[] team_prefab;

	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void setData (){
		Soldier soldier = null;
		System.Collections.Generic.List<Soldier> soldiers = GameLoader.instance.saveData.GetSolderList();
		// Every soldier is compared, so when several share the SN the last one in the list is
		// used.
		for(int i = 0;i < soldiers.Count ;i++){
			if (soldiers[i] != null){
				Debug.Log("soldiers [i].SN = " + soldiers [i].SN + " ,sn = " + K_Data.sellSn);
				if(soldiers [i].SN == K_Data.sellSn){
					soldier = soldiers [i];
				}
			}
		}	
		int sn_data = soldier.SN;
		Soldier[] party = GameLoader.instance.saveData.GetParty();
		bool isParty = false;
		for(int i = 0;i < party.Length;i++){
			if (party[i] != null){
				int sn_party = party[i].SN;
				if(sn_party == sn_data){
					isParty = true;
				}
			}
		}
		// SoldierType serves both as the Generator key and as the index into images, names and
		// names_en.
		int soldierType = soldier.SoldierType;
		int level = soldier.Level;
		int cost = soldier.Cost;
		int lvCost = soldier.LevelUpCost;
		int att = soldier.ATK;
		int speed = soldier.Speed;
		float cd = soldier.CD;
		int health = soldier.HP;
		
		// Base attack is multiplied by 1 + level × 0.5 and rounded: at level 2 with base 10 this
		// gives 2 × 10 = 20, and at level 3 it gives 2.5 × 10 = 25. Health uses the same factor.
		int allAttack = Mathf.RoundToInt ((float)((1 + level * 0.5) * Generator.GenerateSoldierValue (soldierType).ATT));
		int totalSpeed = Generator.GenerateSoldierValue(soldierType).Speed;
		float totalAttCd = (float)Generator.GenerateSoldierValue(soldierType).CD;
		int totalHealth = Mathf.RoundToInt ((float)((1  + level * 0.5)* Generator.GenerateSoldierValue(soldierType).HP));
		// Sprites are chosen exactly as in K_TeamData.setData, so both classes need their sprite
		// arrays in the same order.
		listImage.GetComponent<SpriteRenderer> ().sprite = images [soldierType];
		string sysLanguage = Application.systemLanguage.ToString();
		if(sysLanguage.StartsWith("Chinese")){
			listName.GetComponent<SpriteRenderer> ().sprite = names [soldierType];
			partyMark.GetComponent<SpriteRenderer>().sprite = image_team[0];
		}else{
			listName.GetComponent<SpriteRenderer> ().sprite = names_en [soldierType];
			partyMark.GetComponent<SpriteRenderer>().sprite = image_team[1];
		}
		TextMesh levelText = (TextMesh)listLvText.transform.GetComponent (typeof(TextMesh));
		levelText.text = level.ToString ();
		TextMesh bearheadText = (TextMesh)bearhead_text.transform.GetComponent (typeof(TextMesh));
		bearheadText.text = cost.ToString ();
		TextMesh moneyText = (TextMesh)money_text.transform.GetComponent (typeof(TextMesh));
		moneyText.text = lvCost.ToString ();
		
		TextMesh attText = (TextMesh)att_text.transform.GetComponent (typeof(TextMesh));
		attText.text = att.ToString ();
		TextMesh speedText = (TextMesh)speed_text.transform.GetComponent (typeof(TextMesh));
		speedText.text = speed.ToString ();
		TextMesh attcdText = (TextMesh)attcd_text.transform.GetComponent (typeof(TextMesh));
		attcdText.text = cd.ToString ();
		TextMesh healthText = (TextMesh)health_text.transform.GetComponent (typeof(TextMesh));
		healthText.text = health.ToString ();
		
		TextMesh upattText = (TextMesh)up_att_text.transform.GetComponent (typeof(TextMesh));
		upattText.text = allAttack.ToString ();
		TextMesh upspeedText = (TextMesh)up_speed_text.transform.GetComponent (typeof(TextMesh));
		upspeedText.text = totalSpeed.ToString ();
		TextMesh upattcdText = (TextMesh)up_attcd_text.transform.GetComponent (typeof(TextMesh));
		upattcdText.text = totalAttCd.ToString ();
		TextMesh uphealthText = (TextMesh)up_health_text.transform.GetComponent (typeof(TextMesh));
		uphealthText.text = totalHealth.ToString ();
		// Only the not-in-party case moves anything: the mark and background go to z 101, and the
		// in-party case keeps their current depths.
		if(!isParty){
			partyMark.transform.position = new Vector3(partyMark.transform.position.x,partyMark.transform.position.y,101);
			partyBg.transform.position = new Vector3(partyBg.transform.position.x,partyBg.transform.position.y,101);
		}
	}

	public void DestroyPre(){
		
	}
}
