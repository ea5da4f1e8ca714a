/*
 * Store button that reads its price from the store parameters, shows it through IntForImage, and
 * on release opens a purchase message as a child of the Currency(Clone) object. It sets
 * B_Coin_Control to type 2 with an add of 120, and fills the message's Add_Text, Less_Text and
 * Item_Add children to match.
 */
using UnityEngine;

public class C_Onigiri_But3 : RSButton2D {

	public GameObject message;
	public GameObject text_Obj;
	public Sprite x_coin;
	private int cost;

	public override void Start(){
		cost = Generator.GetStoreParameters().coin_o_item_3;
		text_Obj.GetComponent<IntForImage>().value =cost;
	}
	public override void touchUpButton( ){

		GameObject temp = GameObject.Find ("Currency(Clone)");
		temp.GetComponent<B_Coin_Control> ().typevalue = 2;

		GameObject msg = (GameObject)Instantiate (message, new Vector3(0, 0, 15), Quaternion.identity);
		msg.transform.parent = temp.transform;

		Transform[] transforms = msg.GetComponentsInChildren<Transform>();
		foreach(Transform t in transforms) {
			if(t.name.Equals("Add_Text")) {
				TextMesh Add_Text = (TextMesh) t.GetComponent(typeof(TextMesh));
				Add_Text.text = "120";
				temp.GetComponent<B_Coin_Control> ().addvalue = 120;
			}	
			if(t.name.Equals("Less_Text")) {
				TextMesh Less_Text = (TextMesh) t.GetComponent(typeof(TextMesh));
				Less_Text.text = cost.ToString();
				// The cost is passed as a negative amount, so a cost of 80 becomes a lessvalue of
				// -80.
				temp.GetComponent<B_Coin_Control> ().lessvalue = cost*-1;
			}
			if(t.name.Equals("Item_Add")) {
				t.GetComponent<SpriteRenderer>().sprite = x_coin;
			}
		}
	}
}
