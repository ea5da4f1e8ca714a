/*
 * Upgrade button for the tower HP level. Setup shows the cost for the saved level and picks the
 * coin or t_coin button sprite by cost type; at level 10 and above it instead hides the price,
 * disables the collider and shows the max sprite. On release below level 10 it opens a message
 * under Currency(Clone), fills its cost text and currency icon, and hands B_Coin_Control the
 * negated cost, the cost type and a bear value of 4.
 */
using UnityEngine;
using Assets.Scripts.Model;

public class C_Tower_Level : RSButton2D {

	
	public GameObject text;
	public GameObject message;
	public Sprite coin_but;
	public Sprite t_coin_but;
	public Sprite coin;
	public Sprite t_coin;
	public Sprite max;
	private int costValue;
	private int type;
	private int lv;
	private SpriteRenderer renderer;
	private BoxCollider2D boxCollider;
	public override void Start(){
		renderer = this.gameObject.GetComponent<SpriteRenderer>();
		boxCollider = this.gameObject.GetComponent<BoxCollider2D>();
		lv = GameLoader.instance.saveData.TowerHPLevel;
		Setup ();
	}
	public override void touchUpButton( ){
		  if (GameLoader.instance.saveData.TowerHPLevel < 10)
		  {
		       GameObject msg = (GameObject) Instantiate (message, new Vector3(0, 0, 15), Quaternion.identity);
		       GameObject temp = GameObject.Find("Currency(Clone)");
		       msg.transform.parent = temp.transform;
		      
		       // Searches every child of Currency(Clone), not only the new message, so each
		       // Less_Text and image found there is updated.
		       Transform[] transforms = temp.GetComponentsInChildren<Transform>();
		       foreach(Transform t in transforms) {
		            if (t.name.Equals("Less_Text"))
		            {
		                 TextMesh Less_Text = (TextMesh) t.GetComponent(typeof(TextMesh));
		                 // The text is recomputed from the saved level here instead of using the
		                 // costValue cached by Setup.
		                 Less_Text.text = Generator.GenerateEnvirUpgradeCost(GameLoader.instance.saveData.TowerHPLevel).CostValue.ToString();
		            }
		            if (t.name.Equals("image"))
		            {
		                 if(this.type == 0){
		                      t.GetComponent<SpriteRenderer>().sprite = coin;
		                 }else if(this.type == 1){
		                      t.GetComponent<SpriteRenderer>().sprite = t_coin;
		                 }  
		            }
		       }
		       // costValue and type come from the last Setup call; for example, a cost of 150
		       // gives a lessvalue of -150.
		       B_Coin_Control.instance.lessvalue = 0-costValue;
		       B_Coin_Control.instance.typevalue = this.type;
		       B_Coin_Control.instance.bearvalue = 4;
		  }
	}
	
	public void Setup(){
		if (GameLoader.instance.saveData.TowerHPLevel < 10)
		{
			UpgradeCost cost = Generator.GenerateEnvirUpgradeCost(GameLoader.instance.saveData.TowerHPLevel);
			text.GetComponent<IntForImage>().value = cost.CostValue;
			costValue = cost.CostValue;
			type = cost.CostType;
			if(type == 0){
				renderer.sprite = this.coin_but;
			}else if(type == 1){
				renderer.sprite = this.t_coin_but;
			}
		}
		else
		{
			IntForImage cost = GetComponentInChildren<IntForImage>();
			if(cost != null)
			{
				cost.gameObject.SetActive(false);
			}
			this.boxCollider.enabled = false;
			renderer.sprite = this.max;
		}
	}
}
