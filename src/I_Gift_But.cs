/*
 * A button on a friend row. It passes its row index and its own object to I_Data, then starts
 * sending a gift, which removes the row on success.
 */
using UnityEngine;

public class I_Gift_But : RSButton2D {
	
	public GameObject thisFont;
	private int relationId;
	
	public GameObject loding_list;
	
	// Use this for initialization
	public override void Start () {
		
	}
	
	public override void touchUpButton(){
		I_Data.instance.sendId = thisFont.GetComponent<I_Send_Data>().FormNum;
		I_Data.instance.destroy_Obj = this.gameObject;
		StartCoroutine(I_Data.instance.SendGiftProgress());
	}
	
}
