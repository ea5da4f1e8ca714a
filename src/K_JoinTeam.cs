/*
 * Join-team button that shows Chinese or English art by system language and, on release, moves
 * k_On and the message object away, sets K_Data.canJoinTeam and calls DestroyPre on the message's
 * K_Soldier_Data.
 */
using UnityEngine;
using SocketIO;
using GameStatus;

public class K_JoinTeam : RSButton2D {
	public GameObject message;
	public GameObject k_On;

	public Sprite[] images;





	// Use this for initialization
	public override void Start () {
		string sysLanguage = Application.systemLanguage.ToString();	
		if(sysLanguage.StartsWith("Chinese")){
			gameObject.GetComponent<SpriteRenderer>().sprite = images[0];
		}else{
			gameObject.GetComponent<SpriteRenderer>().sprite = images[1];
		}					
		
	}

	public override void touchUpButton()
	{
		k_On.transform.position = new Vector3( k_On.transform.position.x, k_On.transform.position.y, 99f);
		K_Data.canJoinTeam = true;
		message.transform.position = new Vector3( 20f, 0f, 20f);
		message.GetComponent<K_Soldier_Data>().DestroyPre();
	}
}
