/*
 * Fills one soldier list entry from values handed to setData and turns a tap on the entry into
 * opening the soldier's detail window. setData caches the soldier's stats, picks the portrait and
 * the name sprite by image index and system language, writes the level and pay text, and scans the
 * saved party by serial number to decide which markers and buttons are moved in depth. A press
 * arms a click in OnMouseDown, a drag of more than 3 pixels disarms it, and OnMouseUp saves the
 * game and passes the cached stats to K_Soldier_Data on the window. With isClicked set, setData
 * also stores image, level and serial in K_Data, where k_Updrade looks the soldier up by that
 * serial.
 */
using UnityEngine;
public class K_TeamData : MonoBehaviour {    

	public GameObject listImage;
	public GameObject listName;
	public GameObject listLvText;
	public GameObject listPay;
	public GameObject partyMark;
	public GameObject partyBg;
	public GameObject join;
	public GameObject up_but;
	public GameObject sell_but;
	public GameObject level_but;
	
	public Sprite[] images;
	public Sprite[] names;
	public Sprite[] names_en;
	public Sprite[] image_up;
	public Sprite[] image_sell;
	public Sprite[] image_join;
	public Sprite[] image_level;
	public Sprite[] image_team;
	/// <summary>
	/// Cached by setData so that OnMouseUp can forward the same values to the detail window.
	/// </summary>
	public int image_Save;
	public int lv_Save;
	public int pay_Save;
	public int sn_Save;
	public int att_Save;
	public int speed_Save;
	public int health_Save;
	private float attcd_Save;
	/// <summary>
	/// Stays true only from a press until its release, and only while the pointer has not moved
	/// more than 3 pixels.
	/// </summary>
	private bool thisClick = false;
	private Vector3 mousePosition;
	
	// Use this for initialization

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void OnMouseDown(){
		mousePosition = Input.mousePosition;
		thisClick = true;
	}
	
	void OnMouseUp(){

		if (thisClick) {
			// The party array is indexed by K_Data.clickNumber below, so that index must lie
			// within the party's length.
			Soldier[] soldiers = GameLoader.instance.saveData.GetParty();
			GameLoader.instance.SaveData();
			Vector2 position = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			RaycastHit2D rayhit = Physics2D.Raycast (position, Vector2.zero);
			
			
			// The expected hit name is built from the slot index: with clickNumber 2 it is
			// "party2".
			string clickNumberString = K_Data.clickNumber.ToString ();
			string name = "party" + clickNumberString;
			
			// The window opens when that party slot holds a soldier, or when the ray hit anything
			// other than that slot's object; only a tap on an empty slot of the current index
			// leaves it closed.
			if (soldiers [K_Data.clickNumber] != null || !rayhit.transform.name.Equals(name)) {   
				//使用點下去後會有畫面出來
				//data為外框
				GameObject data = GameObject.Find ("d_window_m");
				// The window is brought to z 20 before its open animation plays; only the first
				// Animator on it is used.
				data.transform.position = new Vector3 (0f, 0f, 20f);
				Animator[] zoomAnimator = data.transform.GetComponents<Animator>();						
				zoomAnimator[0].Play("k_message_open");
				data.GetComponent<K_Soldier_Data>().setData (image_Save, lv_Save,
				                                             pay_Save,sn_Save, true,att_Save,
				                                             speed_Save,attcd_Save,health_Save);
			}
			//k_on讓底下按鈕能按
			GameObject on = GameObject.Find ("k_on");
			on.transform.position = new Vector3(on.transform.position.x,on.transform.position.y,101);
		}
		// Both flags are cleared on every release, whether or not a tap was accepted.
		thisClick = false;
		K_Data.scrollTouch = false;
		
	}
	
	void OnMouseDrag() {
		// The distance is in screen pixels from the press point, so a drag of 4 pixels or more
		// makes the release count as a scroll rather than a tap.
		float dist = Vector3.Distance (mousePosition, Input.mousePosition);


		if (dist > 3) {
			thisClick = false; 
		} 

	}



	/// <summary>
	/// image indexes images, names and names_en directly, so every array needs more than image
	/// entries.
	/// </summary>
	public void setData(int image,int lv,int pay,int sn,bool isClicked,int att,int speed,float cd,int health){
		image_Save = image;
		lv_Save = lv;
		pay_Save = pay;
		sn_Save = sn;
		att_Save = att;
		speed_Save = speed;
		attcd_Save = cd;
		health_Save = health;
		
		if (isClicked) {
			K_Data.sellImage = image;
			K_Data.sellLv = lv;
			K_Data.sellSn = sn;
		}
		listImage.GetComponent<SpriteRenderer>().sprite = images [image];
		string sysLanguage = Application.systemLanguage.ToString();
		// Any system language whose name begins with "Chinese" (simplified, traditional or plain)
		// uses names and image_team[0]; every other language uses names_en and image_team[1].
		if(sysLanguage.StartsWith("Chinese")){
			listName.GetComponent<SpriteRenderer> ().sprite = names [image];
			partyMark.GetComponent<SpriteRenderer>().sprite = image_team[0];
		}else{
			listName.GetComponent<SpriteRenderer> ().sprite = names_en [image];
			partyMark.GetComponent<SpriteRenderer>().sprite = image_team[1];
		}

		TextMesh levelText = (TextMesh)listLvText.transform.GetComponent (typeof(TextMesh));
		levelText.text = lv.ToString ();
		TextMesh payText = (TextMesh)listPay.transform.GetComponent (typeof(TextMesh));
		payText.text = pay.ToString ();
		
		
		Soldier[] soldiers = GameLoader.instance.saveData.GetParty();
		bool isParty = false;
		// Every slot is scanned and empty slots are skipped; a soldier counts as in the party when
		// any slot has the same SN.
		for (int i = 0;i < soldiers.Length;i++){
			if (soldiers[i] != null){
				int sn_party = soldiers[i].SN;
				if(sn_party == sn){
					isParty = true;
				}
			}
		}
		
		// Elements are shown or hidden only by their z depth: 101 hides them, while 19 and 14 show
		// them. Outside the party the mark and its background are always hidden, and a clicked
		// entry shows join and sell and hides level.
		if(!isParty){
			partyMark.transform.position = new Vector3(partyMark.transform.position.x,partyMark.transform.position.y,101);
			partyBg.transform.position = new Vector3(partyBg.transform.position.x,partyBg.transform.position.y,101);
			
			if(isClicked){
				join.transform.position = new Vector3(join.transform.position.x,join.transform.position.y,19);
				level_but.transform.position = new Vector3(level_but.transform.position.x,level_but.transform.position.y,101);
				sell_but.transform.position = new Vector3(sell_but.transform.position.x,sell_but.transform.position.y,19);
			}
		}else{
			// In the party, a clicked entry shows the mark at 14, the background and level at 19,
			// and hides join and sell. An unclicked party entry keeps whatever depths its objects
			// already have.
			if(isClicked){
				partyMark.transform.position = new Vector3(partyMark.transform.position.x,partyMark.transform.position.y,14);
				partyBg.transform.position = new Vector3(partyBg.transform.position.x,partyBg.transform.position.y,19);
				join.transform.position = new Vector3(join.transform.position.x,join.transform.position.y,101);
				level_but.transform.position = new Vector3(level_but.transform.position.x,level_but.transform.position.y,19);
				sell_but.transform.position = new Vector3(sell_but.transform.position.x,sell_but.transform.position.y,101);
			}
		}
		
	}
	private int getImageNumber(int image){
		
		int imageNumber = 0;
		switch (image) {
		case 101:
			imageNumber = 0;
			break;
		case 102:
			imageNumber = 1;
			break;
		case 103:
			imageNumber = 2;
			break;
		case 104:
			imageNumber = 3;
			break;
		case 105:
			imageNumber = 4;
			break;
		case 106:
			imageNumber = 5;
			break;
		case 107:
			imageNumber = 6;
			break;
		case 108:
			imageNumber = 7;
			break;
		case 109:
			imageNumber = 8;
			break;
		case 110:
			imageNumber = 9;
			break;
		case 111:
			imageNumber = 10;
			break;
		case 112:
			imageNumber = 11;
			break;
		case 113:
			imageNumber = 12;
			break;
		case 114:
			imageNumber = 13;
			break;
		case 115:
			imageNumber = 14;
			break;
				
		case 201:
			imageNumber = 15; 
			break;
		case 202:
			imageNumber = 16;
			break;
		case 203:
			imageNumber = 17;
			break;
		case 204:
			imageNumber = 18;
			break;
		case 205:
			imageNumber = 19;
			break;
		case 206:
			imageNumber = 20;
			break;
		case 207:
			imageNumber = 21;
			break;
		case 208:
			imageNumber = 22;
			break;
		case 209:
			imageNumber = 23;
			break;
		case 210:
			imageNumber = 24;
			break;
		case 211:
			imageNumber = 25;
			break;
		case 212:
			imageNumber = 26;
			break;
		case 213:
			imageNumber = 27; 
			break;
		case 214:
			imageNumber = 28;
			break;
		case 215:
			imageNumber = 29;
			break;
		}	
		return imageNumber;
	}

}
