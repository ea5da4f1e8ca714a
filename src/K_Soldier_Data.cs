/*
 * Fills one soldier panel. setData records the soldier's SN and whether it is the selected one,
 * then sets portrait and name art by image index and system language. It writes the level, cost
 * and stat numbers into TextMesh objects and finally calls RemoveUpdrade. RemoveUpdrade checks the
 * saved party for that SN and lays out the party mark, join, sell, upgrade and level buttons by
 * moving them along z and x rather than enabling or disabling them.
 */
using UnityEngine;
using GameStatus;

public class K_Soldier_Data : MonoBehaviour {
	public GameObject listName;
	public GameObject listLvText;
	public GameObject bearhead_text;
	public GameObject join;
	public GameObject up_but;
	public GameObject sell_but;
	public GameObject level_but;
	public GameObject partyMark;
	public GameObject partyBg;

	public GameObject att_text;
	public GameObject speed_text;
	public GameObject attcd_text;
	public GameObject health_text;

	public GameObject updrade_but;
	public GameObject pre;
	public GameObject listImage;
	public Sprite[] images;
	public Sprite[] names;
	public Sprite[] names_en;
	public Sprite[] image_team;
	public GameObject[] team_prefab;
	
	/// <summary>
	/// Set by setData; RemoveUpdrade only rearranges the buttons when this is true.
	/// </summary>
	private bool isClickParty;
	private int robort_sn;




	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// isClicked marks the selected soldier; its image, level and SN are stored in K_Data, where
	/// K_Sell reads sellSn.
	/// </summary>
	public void setData(int image, int lv, int pay, int sn, bool isClicked, int att, int speed, float cd, int health){
		isClickParty = isClicked;
		robort_sn = sn;
		if(isClicked){
			K_Data.sellImage = image;
			K_Data.sellLv = lv;
			K_Data.sellSn = sn;
		}
		//IMAGE
		// image indexes images, names and names_en alike, so the three arrays must share one
		// order.
		listImage.GetComponent<SpriteRenderer>().sprite = images[image];
		
		//NAME
		string sysLanguage = Application.systemLanguage.ToString();	
		if(sysLanguage.StartsWith("Chinese")){
			listName.GetComponent<SpriteRenderer>().sprite = names[image];
			partyMark.GetComponent<SpriteRenderer>().sprite = image_team[0];		
		}else{
			listName.GetComponent<SpriteRenderer>().sprite = names_en[image];
			partyMark.GetComponent<SpriteRenderer>().sprite = image_team[1];
		}		
		//NAME
		
		//LEVEL
		TextMesh text=listLvText.transform.GetComponent(typeof(TextMesh)) as TextMesh;  
		text.text=lv.ToString();
		
		//bearhead_text
		TextMesh bearhead=bearhead_text.transform.GetComponent(typeof(TextMesh)) as TextMesh;  
		bearhead.text=pay.ToString();
		
		//attack
		TextMesh att_attext=att_text.transform.GetComponent(typeof(TextMesh)) as TextMesh;  
		att_attext.text=att.ToString();
		//speed
		TextMesh speed_speedtext=speed_text.transform.GetComponent(typeof(TextMesh)) as TextMesh;  
		speed_speedtext.text=speed.ToString();
		//attcd
		TextMesh attcd_cdtext=attcd_text.transform.GetComponent(typeof(TextMesh)) as TextMesh;  
		attcd_cdtext.text=cd.ToString();
		//health
		TextMesh health_text2=health_text.transform.GetComponent(typeof(TextMesh)) as TextMesh;  
		health_text2.text=health.ToString();

		// Runs last because it reads robort_sn and isClickParty, which are set above.
		RemoveUpdrade (lv);

	}
	public void DestroyPre(){
	}

	public void RemoveUpdrade(int lv){
		Soldier[] party = GameLoader.instance.saveData.GetParty ();

		bool already = false;
		// Empty party slots are null and are skipped.
		for(int i = 0; i < party.Length; i++){
			if(party[i]!=null){
				if(party[i].SN == robort_sn){
					already = true;
				}
			}
		}
		
		// Not in the party: the mark and background go to z 101. For the selected soldier the
		// level button also goes to z 101 and the remaining buttons are spread along x.
		if(!already){
			//JOIN
			
			partyMark.transform.position=new Vector3( partyMark.transform.position.x, partyMark.transform.position.y, 101f);
			partyBg.transform.position=new Vector3( partyBg.transform.position.x, partyBg.transform.position.y, 101f);
			//UPDRADE
			if(isClickParty){
				level_but.transform.position=new Vector3( level_but.transform.position.x, level_but.transform.position.y, 101f);
				// At level 10 or more the upgrade button goes to z 101 and join and sell share the
				// row; below 10, join, sell and upgrade sit at x 1.95, 0 and -2.
				if(lv>=10){
					updrade_but.transform.position = new Vector3( updrade_but.transform.position.x, updrade_but.transform.position.y, 101f);
					join.transform.position=new Vector3(1.3f, join.transform.position.y, 19f);
					sell_but.transform.position=new Vector3(-01.28f, sell_but.transform.position.y, 19f);
				}else{
					join.transform.position=new Vector3(1.95f, join.transform.position.y, 19f);
					sell_but.transform.position=new Vector3(0f, sell_but.transform.position.y, 19f);	
					updrade_but.transform.position = new Vector3( -2f, updrade_but.transform.position.y, 19f);
				}
				

			}
		}else{
			// In the party and selected: the mark and background come forward, and join and sell
			// go to z 101. Party members that are not selected are left as they are.
			if(isClickParty){
				//MARK
				partyMark.transform.position=new Vector3( partyMark.transform.position.x, partyMark.transform.position.y, 14f);
				partyBg.transform.position=new Vector3( partyBg.transform.position.x, partyBg.transform.position.y, 19f);

				//JOIN
				join.transform.position=new Vector3(join.transform.position.x, join.transform.position.y, 101f);
				//UPDRADE
				sell_but.transform.position=new Vector3(sell_but.transform.position.x, sell_but.transform.position.y, 101f);
				// At level 10 or more only the level button stays, at x 0; below 10, upgrade and
				// level sit at x -1.28 and 1.3.
				if(lv>=10){
					updrade_but.transform.position = new Vector3( updrade_but.transform.position.x, updrade_but.transform.position.y, 101f);
					level_but.transform.position = new Vector3( 0f, level_but.transform.position.y, 19f);
				}else{
					updrade_but.transform.position = new Vector3( -01.28f, updrade_but.transform.position.y, 19f);
					level_but.transform.position = new Vector3( 1.3f, level_but.transform.position.y, 19f);
				}
				
			}
		}
	}



}
