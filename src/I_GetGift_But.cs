/*
 * A button on a received-gift row. It hands its row's gift id, its own object and the gift image
 * to I_Data, then starts the claim coroutine, which destroys both on success.
 */
using UnityEngine;

public class I_GetGift_But : RSButton2D {

	public GameObject thisFont;
	private int giftId;

	public GameObject gift_image;
	public GameObject loding_list;

	// Use this for initialization
	public override void Start () {
	
	}

	public override void touchUpButton(){
		giftId = thisFont.GetComponent<I_Get_Data>().FormNum;
		I_Data.instance.giftId = giftId;
		I_Data.instance.destroy_Obj = this.gameObject;
		I_Data.instance.gift_image = gift_image;
		StartCoroutine(I_Data.instance.GetGiftProgress());
	}

}
