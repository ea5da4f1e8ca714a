/*
 * Lotto store button priced from the store parameters. On release it opens a purchase message
 * under Currency(Clone) and sets B_Coin_Control to type 3. For the message's Less_Text it shows
 * the cost, passes the negated cost, and records a weighted random role toy drawn from lotto pool
 * 2 with star 2 in J_ToyStar.
 */
using UnityEngine;
using Assets.Scripts.Model;
using System.Collections.Generic;
using System;
public class C_Toy_But2 : RSButton2D {

	public GameObject message;
	public GameObject text_Obj;
	private int cost;
	
	public override void Start(){
		cost = Generator.GetStoreParameters().lotto_item_2;
		text_Obj.GetComponent<IntForImage>().value =cost;
	}
	public override void touchUpButton( ){
		
		GameObject temp = GameObject.Find ("Currency(Clone)");
		temp.GetComponent<B_Coin_Control> ().typevalue = 3;
		GameObject msg = (GameObject)Instantiate (message, new Vector3(0, 0, 15), Quaternion.identity);
		msg.transform.parent = temp.transform;
		
		Transform[] transforms = msg.GetComponentsInChildren<Transform>();

		foreach(Transform t in transforms) {
			if(t.name.Equals("Less_Text")) {
				TextMesh Less_Text = (TextMesh) t.GetComponent(typeof(TextMesh));
				Less_Text.text = cost.ToString();
				J_ToyStar.role_Toy = RoleToy();
				temp.GetComponent<B_Coin_Control> ().lessvalue = cost*-1;
				J_ToyStar.Toy_Star = 2;
			}
		}
		// This logs a new draw, which can differ from the toy stored in J_ToyStar.
		Debug.Log ("toy1 = "+RoleToy());
	}
	/// <summary>
	/// Weighted draw: each role is added lottoSample times, then one entry is picked at random;
	/// samples of 2 and 2 give each role an even chance. An empty list makes Range return 0, and
	/// the lookup then throws.
	/// </summary>
	private int RoleToy(){
		List<RoleValue> roles = Generator.GetLottoRoles(2);
		List<int> roleValues = new List<int>();
		for (int i = 0; i < roles.Count; i++)
		{
			int lottoSampleValue = roles[i].lottoSample;
			int number = roles[i].typeId;
			for (int j = 0; j < lottoSampleValue; j++)
			{
				roleValues.Add(number);
			}
		}
		int count = roleValues.Count;
		int seed = UnityEngine.Random.Range(0, count);
		int roleToy = roleValues[seed];

		return roleToy;
	}
}
