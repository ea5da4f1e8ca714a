/*
 * Drives a three-tab gift and invite screen with received, sent and invite tabs. It picks Chinese
 * or English sprites from the system language, hit-tests clicks against the tab objects with a 2D
 * raycast, swaps the tab art and slides the received and sent item panels into or out of view.
 * Awake sets the starting state with the received tab active. Update calls SwitchItem for the tab
 * that was hit, and SwitchItem plays a click sound when isSoundOn is set on entry.
 */
using UnityEngine ;

public class I_Select_But : MonoBehaviour {
	public GameObject  getGift ;
	public GameObject  sentGift ;
	public GameObject  invite ;
	public GameObject  message_Obj ;
	public GameObject  i_message_get_item ;
	public GameObject  i_message_sent_item ;
	public GameObject  loding_list ;
	public Sprite getGift_On_Cn ;
	public Sprite getGift_Off_Cn ;
	public Sprite getGift_On_En ;
	public Sprite getGift_Off_En ;
	
	public Sprite sentGift_On_Cn ;
	public Sprite sentGift_Off_Cn ;
	public Sprite sentGift_On_En ;
	public Sprite sentGift_Off_En ;
	
	public Sprite invite_On_Cn ;
	public Sprite invite_Off_Cn ;
	public Sprite invite_On_En ;
	public Sprite invite_Off_En ;
	
	public Sprite message_Cn ;
	public Sprite message_En ;
	
	private AudioSource yesAudioSource ;
	private AudioClip _yesMus;
	private bool isSoundOn = false ;
	
	/// <summary>
	/// Awake fills this with the SystemLanguage name and SwitchItem reads it, so SwitchItem relies
	/// on Awake having run.
	/// </summary>
	private string language = string.Empty ;
	
	private bool gift_on;
	private bool send_on;
	
	/// <summary>
	/// On positions put a panel at x 0 and Off positions at x 22, keeping the y and z the panel had
	/// in Awake.
	/// </summary>
	private Vector3 getItem_On ;
	private Vector3 getItem_Off ;
	private Vector3 sendItem_On ;
	private Vector3 sendItem_Off ;
	
	
	public GameObject Currency;
	
	// Use this for initialization
	void Awake () {

		// Spawns a copy of the Currency prefab at (0, 0, 30) with this object's rotation.
		Instantiate(Currency, new Vector3(0, 0, 30), transform.rotation);
		
		gift_on = true ;
		send_on = false ;
		
		Debug.Log( i_message_sent_item.transform.position.x +"," + i_message_sent_item.transform.position.y + "," + i_message_sent_item.transform.position.z);
		
		
		language = System.Enum.GetName( typeof(SystemLanguage), Application.systemLanguage ).ToString() ;
		if (language.StartsWith ("Chinese")) {
			message_Obj.GetComponent<SpriteRenderer>().sprite = message_Cn ;
		} else {
			message_Obj.GetComponent<SpriteRenderer>().sprite = message_En ;
		}
		
		if (language.StartsWith ("Chinese")) {
			getGift.GetComponent<SpriteRenderer>().sprite = getGift_On_Cn ;
			sentGift.GetComponent<SpriteRenderer>().sprite = sentGift_Off_Cn ;
			invite.GetComponent<SpriteRenderer>().sprite = invite_Off_Cn ;
		} else {
			getGift.GetComponent<SpriteRenderer>().sprite = getGift_On_En ;
			sentGift.GetComponent<SpriteRenderer>().sprite = sentGift_Off_En ;
			invite.GetComponent<SpriteRenderer>().sprite = invite_Off_En ;
		}
		
		// Only x changes: a panel at y 5, z 1 goes to (0, 5, 1) when shown and to (22, 5, 1) when
		// hidden.
		getItem_On = new Vector3(0, i_message_get_item.transform.position.y, i_message_get_item.transform.position.z)  ;
		getItem_Off = new Vector3(22, i_message_get_item.transform.position.y, i_message_get_item.transform.position.z)  ;
		sendItem_On = new Vector3(0, i_message_sent_item.transform.position.y, i_message_sent_item.transform.position.z)  ;
		sendItem_Off = new Vector3(22, i_message_sent_item.transform.position.y, i_message_sent_item.transform.position.z)  ;
		i_message_get_item.transform.position = getItem_On ;
		i_message_sent_item.transform.position = sendItem_Off ;
		
	}
	
	void Start () {
	}
	
	void Update () {
		
		if(Input.GetButtonDown ("Fire1"))
		{        
			// Turns the mouse point into world space; a ray with zero direction then returns the
			// collider under that point, if any.
			Vector2 worldPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);  // 螢幕轉換WorldPoint
			RaycastHit2D hit = Physics2D.Raycast(worldPoint, Vector2.zero);
			
			if(hit.transform == getGift.transform)
			{
				isSoundOn = true ;
				SwitchItem( 1 ) ;
				i_message_get_item.transform.position = getItem_On ;
				i_message_sent_item.transform.position = sendItem_Off;

			}else if(hit.transform == sentGift.transform){
				isSoundOn = true ;
				SwitchItem( 2 ) ;
				i_message_get_item.transform.position = getItem_Off ;
				i_message_sent_item.transform.position = sendItem_On;
			}else if(hit.transform == invite.transform){
				isSoundOn = true ;
				SwitchItem( 3 ) ;
			}
			
			
		}
	}
	
	
	
	void OnGUI () {
	}
	
	/// <summary>
	/// Takes 1 for received, 2 for sent and 3 for invite; any other value leaves the tabs
	/// unchanged.
	/// </summary>
	public void SwitchItem( int i ) {
		switch (i) {
		case 1 :
			gift_on = true ;
			send_on = false ;
			
			if (language.StartsWith ("Chinese")) {
				getGift.GetComponent<SpriteRenderer>().sprite = getGift_On_Cn ;
				sentGift.GetComponent<SpriteRenderer>().sprite = sentGift_Off_Cn ;
				invite.GetComponent<SpriteRenderer>().sprite = invite_Off_Cn ;
			} else {
				getGift.GetComponent<SpriteRenderer>().sprite = getGift_On_En ;
				sentGift.GetComponent<SpriteRenderer>().sprite = sentGift_Off_En ;
				invite.GetComponent<SpriteRenderer>().sprite = invite_Off_En ;
			}
			
			break;
		case 2 :
			gift_on = false ;
			send_on = true ;
			
			if (language.StartsWith ("Chinese")) {
				getGift.GetComponent<SpriteRenderer>().sprite = getGift_Off_Cn ;
				sentGift.GetComponent<SpriteRenderer>().sprite = sentGift_On_Cn ;
				invite.GetComponent<SpriteRenderer>().sprite = invite_Off_Cn ;
			} else {
				getGift.GetComponent<SpriteRenderer>().sprite = getGift_Off_En ;
				sentGift.GetComponent<SpriteRenderer>().sprite = sentGift_On_En ;
				invite.GetComponent<SpriteRenderer>().sprite = invite_Off_En ;
			}
			
			break;
		case 3 :
			gift_on = false ;
			send_on = false ;
			
			// The invite case sets no sprites. It starts I_Data's invite request as a coroutine
			// owned by this component, so the coroutine ends if this object is deactivated or
			// destroyed.
			StartCoroutine (I_Data.instance.GetInviteProgress());
			
			break;
		}
		
		// Loads sound_but_yes from Resources and plays it through an AudioSource added to this
		// object on the first play and reused after, then clears the flag so a later call needs
		// the flag set again.
		if(isSoundOn){
			_yesMus = Resources.Load("sound_but_yes") as AudioClip ;
			if(yesAudioSource == null)
				yesAudioSource =gameObject.AddComponent<AudioSource>() ;
			yesAudioSource.clip = _yesMus ;
			yesAudioSource.playOnAwake = false ;
			yesAudioSource.Play() ;
			isSoundOn = false ;
		}
	}
	
}
