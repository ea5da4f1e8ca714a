/*
 * Lets the player pick one of five party slots by pressing and then releasing the mouse on it.
 * Awake spawns the currency bar, and Start hides the onigiri display and collects the slot objects
 * in index order. A press records the slot index. A release on that same slot does one of two
 * things. If K_Data.canJoinTeam is set, it writes the soldier whose SN equals K_Data.sellSn into
 * that party index, saves, and redraws the slot and scroll list. Otherwise, if the slot holds a
 * soldier, it opens k_message with that soldier's stats.
 */
using UnityEngine;
using System.Collections.Generic;

public class K_Team : MonoBehaviour {

	private GameObject[] partys;
	public GameObject party1;
	public GameObject party2;
	public GameObject party3;
	public GameObject party4;
	public GameObject party5;
	public GameObject k_on;
	/// <summary>
	/// Slot objects in party order; list index i is the party array index used for saving and
	/// display.
	/// </summary>
	private List<GameObject>teams;
	private List<Vector3> positions;
	private List<Vector3> k_on_positions;
	/// <summary>
	/// isClick and clickNum carry the pressed slot from the button-down frame to the button-up
	/// frame.
	/// </summary>
	private bool isClick;
	private int clickNum;
	public GameObject k_message;
	public GameObject Currency;

	// Use this for initialization
	void Awake() {
		Instantiate(Currency, new Vector3(0, 0, 30), transform.rotation);
	}

	void Start () {
		Currency_Control.instance.IsShowOnigiri(false);

		teams = new List<GameObject>();
		teams.Add (party1);
		teams.Add (party2);
		teams.Add (party3);
		teams.Add (party4);
		teams.Add (party5);

	}

	// Update is called once per frame
	void Update () {
	
		if (Input.GetButtonDown ("Fire1")) {	//如果按下滑鼠就去偵測目前碰撞器
			Vector2 mousePos2D = Camera.main.ScreenToWorldPoint(Input.mousePosition);	//把螢幕轉物件資料回來
			// A zero-direction ray reports the collider under the point; with no hit,
			// hit.transform is null and matches no slot.
			RaycastHit2D hit = Physics2D.Raycast(mousePos2D, Vector2.zero);				//透過射線來引導轉換資料
			
			// Needs the five entries added in Start; once a slot is recorded, isClick keeps later
			// matches from replacing it.
			for (int i = 0; i < 5; i++) {
				if (hit.transform ==teams[i].transform) {       //如果物件資料跟現在碰撞器一樣的話
					if (!isClick) {	
						isClick = true;
						clickNum = i;
						K_Data.clickNumber = i;
					}
				}

			}


		}else if ( Input.GetButtonUp("Fire1") ) {	//如果放開滑鼠就去偵測目前碰撞器
			if (isClick) {	
				isClick = false;
				Vector2 mousePos2D = Camera.main.ScreenToWorldPoint(Input.mousePosition);	//把螢幕轉物件資料回來
				RaycastHit2D hit = Physics2D.Raycast(mousePos2D, Vector2.zero);				//透過射線來引導轉換資料
				// The release counts only over the slot that was pressed; releasing anywhere else
				// just clears isClick.
				if (hit.transform == teams[clickNum].transform) {       //如果物件資料跟現在碰撞器一樣的話
					if (!isClick) {	
						
						Soldier[] soldierPartyList = GameLoader.instance.saveData.GetParty();

						if (K_Data.canJoinTeam) {
							//設定,加入全域的soldierPartyList
							List<Soldier> soldierList = GameLoader.instance.saveData.GetSolderList();
							// Each soldier with a matching SN is written, saved and redrawn, so
							// with duplicate SNs the last one stays in the slot.
							for (int i=0; i < soldierList.Count ; i++) {
								if (soldierList[i].SN == K_Data.sellSn) {
									Debug.Log ("soldierList[i].SoldierType = " + soldierList[i].SoldierType);
									soldierPartyList[K_Data.clickNumber] = soldierList[i];
									GameLoader.instance.saveData.SaveParty(soldierPartyList);
									GameLoader.instance.SaveData();
									K_PartyData.instance.DestroyParty( K_Data.clickNumber);
									// Slot indexes 0 to 4 map to setParty1 through setParty5,
									// after DestroyParty has removed the slot's previous display.
									switch (K_Data.clickNumber){
									case 0:
										K_PartyData.instance.setParty1(soldierList[i].SoldierType,soldierList[i]);
										break;
									case 1:
										K_PartyData.instance.setParty2(soldierList[i].SoldierType,soldierList[i]);
										break;
									case 2:
										K_PartyData.instance.setParty3(soldierList[i].SoldierType,soldierList[i]);
										break;
									case 3:
										K_PartyData.instance.setParty4(soldierList[i].SoldierType,soldierList[i]);
										break;
									case 4:
										K_PartyData.instance.setParty5(soldierList[i].SoldierType,soldierList[i]);
										break;
									}

								}
							}

						K_ScrollItemScript.instance.GenerateObjects();
						k_on.transform.position = new Vector3(k_on.transform.position.x,k_on.transform.position.y,101);
						// Clearing the flag makes the next release on a slot show soldier info
						// instead of joining again.
						K_Data.canJoinTeam = false;
						}else if(soldierPartyList[clickNum] != null){
							k_message.transform.position = new Vector3(0,0,20);
							// Only the first Animator on k_message is played.
							Animator[] anim = k_message.transform.GetComponents<Animator>();
							anim[0].Play("k_message_open");
							Debug.Log (k_message + " , ");
							k_message.GetComponent<K_Soldier_Data>().setData(soldierPartyList[clickNum].SoldierType,
							                                                 soldierPartyList[clickNum].Level,
							                                                 soldierPartyList[clickNum].Cost,
							                                                 soldierPartyList[clickNum].SN,
							                                                 true,
							                                                 soldierPartyList[clickNum].ATK,
							                                                 soldierPartyList[clickNum].Speed,
							                                                 soldierPartyList[clickNum].CD,
							                                                 soldierPartyList[clickNum].HP);
						                                                 
						}
					}
				}
			}

		}
	}
	
	//轉換SoldierType to array///目前沒用到
	private int getPartyNumber(int num){
		// Maps 101–115 to 0–14 and 201–215 to 15–29, e.g. 204 gives 15 + (204 − 201) = 18; any
		// other value returns 0, the same as 101.
		int rate = 0;
		switch (num) {
		case 101:
			rate = 0;
			break;
		case 102:
			rate = 1;
			break;
		case 103:
			rate = 2;
			break;
		case 104:
			rate = 3;
			break;
		case 105:
			rate = 4;
			break;
		case 106:
			rate = 5;
			break;
		case 107:
			rate = 6;
			break;
		case 108:
			rate = 7;
			break;
		case 109:
			rate = 8;
			break;
		case 110:
			rate = 9;
			break;
		case 111:
			rate = 10;
			break;
		case 112:
			rate = 11;
			break;
		case 113:
			rate = 12;
			break;
		case 114:
			rate = 13;
			break;
		case 115:
			rate = 14;
			break;
		case 201:
			rate = 15;
			break;
		case 202:
			rate = 16;
			break;
		case 203:
			rate = 17;
			break;
		case 204:
			rate = 18;
			break;
		case 205:
			rate = 19;
			break;
		case 206:
			rate = 20;
			break;
		case 207:
			rate = 21;
			break;
		case 208:
			rate = 22;
			break;
		case 209:
			rate = 23;
			break;
		case 210:
			rate = 24;
			break;
		case 211:
			rate = 25;
			break;
		case 212:
			rate = 26;
			break;
		case 213:
			rate = 27;
			break;
		case 214:
			rate = 28;
			break;
		case 215:
			rate = 29;
			break;
		default:
			break;
		}
		return rate ;
	}
}
